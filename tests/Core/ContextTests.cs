/*
 * Tests the command context: execute runs a named command on the storage, commits its writes and
 * returns their description, hash and change list; a failing command is rolled back; command ids
 * and times must move forward; getPatchedDefs applies named patch groups to a copy of the defs.
 * Each test gets a new context that logs into a list and starts from an empty options object, so
 * the first accepted id is 1.
 */
using System;
using System.Collections.Generic;
using Xunit;
using HArray = haxe.root.Array<object>;

namespace Tests.Core {
	public class ContextTests {
		readonly List<string> log = new List<string>();
		readonly evtedor.Context ctx;

		public ContextTests() {
			// The context's log lines go into the list, which the patch test reads.
			ctx = new evtedor.Context(log.Add);
			ctx.init(haxe.Json.parse("{\"self\":{\"options\":{}}}"), haxe.Json.parse("{}"), new HArray());
		}

		static HArray Args(params object[] a) {
			return new HArray(a);
		}

		object Get(params object[] path) {
			return ctx.storage._get(new HArray(path));
		}

		static object Field(object o, string name) {
			return haxe.root.Reflect.field(o, name);
		}

		[Fact]
		public void ExecuteCommitsTheCommandsChangesWithTheirDescriptionAndHash() {
			object res = ctx.execute(1, 1000, "setTrackingId", Args("c", "s"));
			// The context's own writes of lastCommandId and lastCommandTime come before the
			// command's two writes.
			Assert.Equal("[set(self.options.lastCommandId:1)][set(self.options.lastCommandTime:1000)][set(self.appsFlyerCampaign:'c')][set(self.appsFlyerSource:'s')]",
				Field(res, "changesDescription"));
			// The server replays the command and compares this hash of the description.
			Assert.Equal(418367009, haxe.lang.Runtime.toInt(Field(res, "hash")));
			Assert.Equal(4, ((haxe.root.Array) Field(res, "changes")).length);
			// The commit empties the storage's pending changes, and commandTime returns to NaN
			// once the command is over.
			Assert.Equal(0, ctx.storage.changes.length);
			Assert.True(double.IsNaN(((evtedor.EvtedorCommands) ctx.commands).commandTime));
		}

		[Fact]
		public void AFailingCommandRollsBackEveryWriteAndRethrows() {
			ctx.execute(1, 10, "setTrackingId", Args("c", "s"));
			// The second argument is missing: the campaign is written, then storing null throws.
			Assert.Throws<haxe.lang.HaxeException>(() => ctx.execute(2, 20, "setTrackingId", Args("c2")));
			// Everything is back to how the first command left it: campaign "c", id 1, time 10.
			Assert.Equal("c", Get("self", "appsFlyerCampaign"));
			Assert.Equal(1, ctx.getLastCommandId());
			Assert.Equal(10.0, haxe.lang.Runtime.toDouble(Get("self", "options", "lastCommandTime")));
			Assert.Equal(0, ctx.storage.changes.length);
			Assert.True(double.IsNaN(((evtedor.EvtedorCommands) ctx.commands).commandTime));
			// The failed id is still the next one expected.
			ctx.execute(2, 20, "setRegion", Args("eu"));
			Assert.Equal("eu", Get("self", "player", "region"));
		}

		[Fact]
		public void CommandsMustComeInIdOrderAndNotBackInTime() {
			// Id 2 cannot come before id 1.
			Assert.Throws<haxe.lang.HaxeException>(() => ctx.execute(2, 10, "setRegion", Args("a")));
			ctx.execute(1, 10, "setRegion", Args("a"));
			// Repeating id 1 is refused.
			Assert.Throws<haxe.lang.HaxeException>(() => ctx.execute(1, 10, "setRegion", Args("b")));
			// A time of 9 is earlier than the last time of 10 and is refused; an equal time of 10
			// is accepted below.
			Assert.Throws<haxe.lang.HaxeException>(() => ctx.execute(2, 9, "setRegion", Args("b")));
			ctx.execute(2, 10, "setRegion", Args("b"));
			Assert.Equal(2, ctx.getLastCommandId());
			Assert.Equal("b", Get("self", "player", "region"));
		}

		[Fact]
		public void PatchedDefsApplyGroupsInOrderToACopy() {
			object defs = haxe.Json.parse("{\"weapons\":{\"bow\":{\"damage\":1,\"price\":{\"soft\":10}}}," +
				"\"_patches\":{\"a\":{\"weapons.bow.damage\":2,\"weapons.bow.price.hard\":3},\"b\":{\"weapons.bow.damage\":4},\"bad\":{\"weapons.axe.damage\":1}}}");
			// "missing" is not in _patches, so it is logged and skipped; "a" sets damage 2 and
			// hard price 3, then "b" sets damage 4.
			object patched = ctx.getPatchedDefs(defs, new[] { "a", "missing", "b" });
			object bow = Field(Field(patched, "weapons"), "bow");
			Assert.Equal(4, haxe.lang.Runtime.toInt(Field(bow, "damage")));
			Assert.Equal(3, haxe.lang.Runtime.toInt(Field(Field(bow, "price"), "hard")));
			// The source defs keep damage 1, so the patches went to a copy.
			Assert.Equal(1, haxe.lang.Runtime.toInt(Field(Field(Field(defs, "weapons"), "bow"), "damage")));
			Assert.Contains(log, t => t.Contains("missing"));
			// "bad" patches weapons.axe, which the defs lack, and this throws.
			Assert.Throws<haxe.lang.HaxeException>(() => ctx.getPatchedDefs(defs, new[] { "bad" }));
		}
	}
}
