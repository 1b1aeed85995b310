/*
 * Tests DataStorage's change tracking: each _set and _delete is recorded as a change that commit
 * hands back and clears and that rollback undoes; changes are described in a stable text form;
 * writes are refused under writeLock and for null or NaN values.
 */
using System;
using elravan.core;
using Xunit;

namespace Tests.Core {
	public class StorageTests {
		static haxe.root.Array<object> Path(params object[] parts) {
			return new haxe.root.Array<object>(parts);
		}

		static DataStorage Storage(string json) {
			DataStorage s = new DataStorage();
			s.setData(haxe.Json.parse(json));
			return s;
		}

		[Fact]
		public void SetRecordsEachCreatedLevelAndDescribesValuesInStableForm() {
			DataStorage s = Storage("{}");
			s._set(Path("self", "a", "w"), haxe.Json.parse("{\"b\":1,\"a\":\"x\",\"l\":[true,2.5]}"));
			s._delete(Path("self", "old"));
			// Each level the write creates (self, then a) gets its own set before the value, and
			// object keys are described sorted (a, b, l), whatever order they were given in.
			Assert.Equal("[set(self:{})][set(self.a:{})][set(self.a.w:{a:'x',b:1,l:[true,2.5]})][delete(self.old)]", s.generateChangesDescription());
			// The commit returns the four changes and clears them, so the description becomes
			// empty.
			Assert.Equal(4, s.commit().length);
			Assert.Equal("", s.generateChangesDescription());
			Assert.Equal(1, haxe.lang.Runtime.toInt(s._get(Path("self", "a", "w", "b"))));
		}

		[Fact]
		public void RollbackUndoesWritesInReverseOrder() {
			DataStorage s = Storage("{\"self\":{\"gold\":5,\"gems\":1}}");
			s._set(Path("self", "gold"), 6);
			s._set(Path("self", "gold"), 7);
			s._set(Path("self", "new", "x"), 1);
			s._delete(Path("self", "gems"));
			// Undoing in reverse takes gold back through 6 to 5, removes the created self.new and
			// restores gems.
			s.rollback();
			Assert.Equal("{gems:1,gold:5}", Describe(s._get(Path("self"))));
			Assert.Equal(0, s.changes.length);
		}

		[Fact]
		public void WritesAreRefusedUnderWriteLockAndForNullOrNaN() {
			DataStorage s = Storage("{\"self\":{}}");
			s.writeLock = true;
			Assert.Throws<haxe.lang.HaxeException>(() => s._set(Path("self", "a"), 1));
			Assert.Throws<haxe.lang.HaxeException>(() => s._delete(Path("self", "a")));
			s.writeLock = false;
			Assert.Throws<haxe.lang.HaxeException>(() => s._set(Path("self", "a"), null));
			// A null nested inside an array is refused just like a top-level null.
			Assert.Throws<haxe.lang.HaxeException>(() => s._set(Path("self", "a"), haxe.Json.parse("{\"b\":[1,null]}")));
			Assert.Throws<haxe.lang.HaxeException>(() => CopyObject.copyObjectDynamic(new haxe.root.Array<object>(new object[] { double.NaN })));
			// None of the refused writes left a value or a change behind.
			Assert.Equal("{}", Describe(s._get(Path("self"))));
			Assert.Equal(0, s.changes.length);
		}

		static string Describe(object value) {
			haxe.root.StringBuf buf = new haxe.root.StringBuf();
			new DataStorage().describeValue(value, buf);
			return buf.b.ToString();
		}
	}
}
