/*
 * Holds the mutable state tree and keeps an ordered list of Change entries for the current command
 * run. Writes and deletes pass a writeLock check and the validateModification callback before
 * reaching the base storage, and the addSetChange and addDeleteChange overrides append Set and
 * Delete entries. Context.execute then calls generateChangesDescription to render the list as
 * deterministic text and commit to hand it over. On failure it calls rollback, which walks the
 * list backwards restoring old values. setData starts a fresh list.
 */
#pragma warning disable 109


namespace elravan.core {
	public sealed class DataStorage : global::elravan.core.ReadWriteStorage {
		
		public DataStorage(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		public DataStorage() : base(global::haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
				global::elravan.core.DataStorage.__hx_ctor_elravan_core_DataStorage(this);
			}
			#line default
		}
		
		
		/// <summary>
		/// Sets writeLock to false, runs the base constructor, then installs the shared default
		/// validateModification function.
		/// </summary>
		public static void __hx_ctor_elravan_core_DataStorage(global::elravan.core.DataStorage __temp_me35) {
			unchecked {
				#line 163 "haxe/elravan/core/ReadWriteStorage.hx"
				__temp_me35.writeLock = false;
				#line 162 "haxe/elravan/core/ReadWriteStorage.hx"
				global::elravan.core.ReadWriteStorage.__hx_ctor_elravan_core_ReadWriteStorage(__temp_me35);
				#line 164 "haxe/elravan/core/ReadWriteStorage.hx"
				global::elravan.core.DataStorage __temp_validateModification19 = __temp_me35;
				#line 164 "haxe/elravan/core/ReadWriteStorage.hx"
				global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun __temp_validateModification20;
				#line 164 "haxe/elravan/core/ReadWriteStorage.hx"
				// The default validator is one shared instance cached in a static field. It is
				// created on first use and reused by every later DataStorage.
				if (( global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun.__hx_current != null )) {
					#line 164 "haxe/elravan/core/ReadWriteStorage.hx"
					__temp_validateModification20 = global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun.__hx_current;
				}
				else {
					#line 164 "haxe/elravan/core/ReadWriteStorage.hx"
					__temp_validateModification20 = ((global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun) (new global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun()) );
					#line 164 "haxe/elravan/core/ReadWriteStorage.hx"
					global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun.__hx_current = __temp_validateModification20;
				}
				#line 164 "haxe/elravan/core/ReadWriteStorage.hx"
				__temp_validateModification19.validateModification = __temp_validateModification20;
			}
			#line default
		}
		
		
		public static object __hx_createEmpty() {
			unchecked {
				#line 162 "haxe/elravan/core/ReadWriteStorage.hx"
				return new global::elravan.core.DataStorage(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
			}
			#line default
		}
		
		
		public static object __hx_create(global::haxe.root.Array arr) {
			unchecked {
				#line 162 "haxe/elravan/core/ReadWriteStorage.hx"
				return new global::elravan.core.DataStorage();
			}
			#line default
		}
		
		
		/// <summary>
		/// Pending Change entries of the current run, in the order they were recorded. setData,
		/// commit and rollback each replace it with a new empty list, so this class never appends
		/// to a list that commit has returned.
		/// </summary>
		public global::haxe.root.Array changes;
		
		/// <summary>
		/// While true, _set and _delete throw before validation runs or anything changes, which
		/// freezes the state.
		/// </summary>
		public bool writeLock;
		
		/// <summary>
		/// Called with the path of every write and delete before it is applied; throwing from it
		/// stops the modification. It can be replaced through this public field or through
		/// reflective setField.
		/// </summary>
		public global::haxe.lang.Function validateModification;
		
		/// <summary>
		/// Pending changes are discarded, not undone. Loading a snapshot mid-run leaves nothing for
		/// rollback to restore.
		/// </summary>
		public override void setData(object data) {
			unchecked {
				#line 168 "haxe/elravan/core/ReadWriteStorage.hx"
				base.setData(((object) (data) ));
				#line 169 "haxe/elravan/core/ReadWriteStorage.hx"
				this.changes = new global::haxe.root.Array<object>(new object[]{});
			}
			#line default
		}
		
		
		/// <summary>
		/// Override of the base hook for a recorded write. The path array is stored by reference
		/// inside the Change, so later edits to that array would alter the recorded change.
		/// </summary>
		public override void addSetChange(global::haxe.root.Array path, object newValue, object oldValue) {
			unchecked {
				#line 178 "haxe/elravan/core/ReadWriteStorage.hx"
				this.changes.push(((object) (global::elravan.core.Change.Set(path, ((object) (newValue) ), ((object) (oldValue) ))) ));
			}
			#line default
		}
		
		
		/// <summary>
		/// Same for deletes: records the path and the removed value, which rollback puts back.
		/// </summary>
		public override void addDeleteChange(global::haxe.root.Array path, object oldValue) {
			unchecked {
				#line 182 "haxe/elravan/core/ReadWriteStorage.hx"
				this.changes.push(((object) (global::elravan.core.Change.Delete(path, ((object) (oldValue) ))) ));
			}
			#line default
		}
		
		
		/// <summary>
		/// The lock check runs first, then validation, then the base write. A failure in either
		/// check leaves state and the change list as they were.
		/// </summary>
		public override void _set(global::haxe.root.Array path, object value) {
			unchecked {
				#line 186 "haxe/elravan/core/ReadWriteStorage.hx"
				if (this.writeLock) {
					#line 187 "haxe/elravan/core/ReadWriteStorage.hx"
					throw global::haxe.lang.HaxeException.wrap("DataStorage.writeLock");
				}
				#line 190 "haxe/elravan/core/ReadWriteStorage.hx"
				this.validateModification.__hx_invoke1_o(((double) (0) ), ((object) (path) ));
				#line 192 "haxe/elravan/core/ReadWriteStorage.hx"
				base._set(path, ((object) (value) ));
			}
			#line default
		}
		
		
		/// <summary>
		/// Same guard order as _set.
		/// </summary>
		public override void _delete(global::haxe.root.Array path) {
			unchecked {
				#line 196 "haxe/elravan/core/ReadWriteStorage.hx"
				if (this.writeLock) {
					#line 197 "haxe/elravan/core/ReadWriteStorage.hx"
					throw global::haxe.lang.HaxeException.wrap("DataStorage.writeLock");
				}
				#line 200 "haxe/elravan/core/ReadWriteStorage.hx"
				this.validateModification.__hx_invoke1_o(((double) (0) ), ((object) (path) ));
				#line 202 "haxe/elravan/core/ReadWriteStorage.hx"
				base._delete(path);
			}
			#line default
		}
		
		
		/// <summary>
		/// Renders the pending changes as one string, each entry wrapped in square brackets and
		/// concatenated without separators. Paths are joined with dots and values go through
		/// describeValue, so identical change lists give identical text. Example: a Set of
		/// self.options.lastCommandId to 5 renders as [set(self.options.lastCommandId:5)].
		/// </summary>
		public string generateChangesDescription() {
			unchecked {
				#line 206 "haxe/elravan/core/ReadWriteStorage.hx"
				object buf = new global::haxe.root.StringBuf();
				#line 208 "haxe/elravan/core/ReadWriteStorage.hx"
				{
					#line 208 "haxe/elravan/core/ReadWriteStorage.hx"
					int _g = 0;
					#line 208 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.Array _g1 = this.changes;
					#line 208 "haxe/elravan/core/ReadWriteStorage.hx"
					while (( _g < _g1.length )) {
						#line 208 "haxe/elravan/core/ReadWriteStorage.hx"
						global::elravan.core.Change change = ((global::elravan.core.Change) (_g1[_g]) );
						#line 208 "haxe/elravan/core/ReadWriteStorage.hx"
						++_g;
						#line 209 "haxe/elravan/core/ReadWriteStorage.hx"
						// Entries are told apart by Change index: 0 Set, 1 Delete, 2 UseService, 3
						// CreateService, 4 Stat, 5 ClientEvent, matching the factory order in
						// Change.
						switch (((int) (change.index) )) {
							case 0:
							{
								#line 210 "haxe/elravan/core/ReadWriteStorage.hx"
								// Only the new value of a Set is described; the old value takes no
								// part in the text.
								object newValue = change.@params[1];
								#line 212 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp = ((global::haxe.root.StringBuf) (buf) );
								#line 212 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp.b.Append("[set(");
								#line 213 "haxe/elravan/core/ReadWriteStorage.hx"
								string tmp1 = ((global::haxe.root.Array) (change.@params[0]) ).join(".");
								#line 213 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp2 = ((global::haxe.root.StringBuf) (buf) );
								#line 213 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp2.b.Append(global::haxe.root.Std.@string(((object) (tmp1) )));
								#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp3 = ((global::haxe.root.StringBuf) (buf) );
								#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp3.b.Append(':');
								#line 215 "haxe/elravan/core/ReadWriteStorage.hx"
								this.describeValue(((object) (newValue) ), ((global::haxe.root.StringBuf) (buf) ));
								#line 216 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp4 = ((global::haxe.root.StringBuf) (buf) );
								#line 216 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp4.b.Append(")]");
								#line 217 "haxe/elravan/core/ReadWriteStorage.hx"
								break;
							}
							
							
							case 1:
							{
								#line 218 "haxe/elravan/core/ReadWriteStorage.hx"
								// Delete renders only its path, as [delete(a.b)]; the removed
								// value is left out.
								global::haxe.root.StringBuf tmp5 = ((global::haxe.root.StringBuf) (buf) );
								#line 218 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp5.b.Append("[delete(");
								#line 219 "haxe/elravan/core/ReadWriteStorage.hx"
								string tmp6 = ((global::haxe.root.Array) (change.@params[0]) ).join(".");
								#line 219 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp7 = ((global::haxe.root.StringBuf) (buf) );
								#line 219 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp7.b.Append(global::haxe.root.Std.@string(((object) (tmp6) )));
								#line 220 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp8 = ((global::haxe.root.StringBuf) (buf) );
								#line 220 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp8.b.Append(")]");
								#line 221 "haxe/elravan/core/ReadWriteStorage.hx"
								break;
							}
							
							
							case 2:
							{
								#line 222 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp9 = ((global::haxe.root.StringBuf) (buf) );
								#line 222 "haxe/elravan/core/ReadWriteStorage.hx"
								// UseService renders only its id, as [useService(id)].
								tmp9.b.Append("[useService(");
								#line 223 "haxe/elravan/core/ReadWriteStorage.hx"
								object tmp10 = global::haxe.lang.Runtime.toString(change.@params[0]);
								#line 223 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp11 = ((global::haxe.root.StringBuf) (buf) );
								#line 223 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp11.b.Append(global::haxe.root.Std.@string(tmp10));
								#line 224 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp12 = ((global::haxe.root.StringBuf) (buf) );
								#line 224 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp12.b.Append(")]");
								#line 225 "haxe/elravan/core/ReadWriteStorage.hx"
								break;
							}
							
							
							case 3:
							{
								#line 226 "haxe/elravan/core/ReadWriteStorage.hx"
								// CreateService renders as
								// [createService(type,ownerType,ownerId:params)]. params is
								// described like any value, so null params throw.
								object initParams = change.@params[3];
								#line 228 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp13 = ((global::haxe.root.StringBuf) (buf) );
								#line 228 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp13.b.Append("[createService(");
								#line 229 "haxe/elravan/core/ReadWriteStorage.hx"
								object tmp14 = global::haxe.lang.Runtime.toString(change.@params[0]);
								#line 229 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp15 = ((global::haxe.root.StringBuf) (buf) );
								#line 229 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp15.b.Append(global::haxe.root.Std.@string(tmp14));
								#line 230 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp16 = ((global::haxe.root.StringBuf) (buf) );
								#line 230 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp16.b.Append(",");
								#line 231 "haxe/elravan/core/ReadWriteStorage.hx"
								object tmp17 = global::haxe.lang.Runtime.toString(change.@params[1]);
								#line 231 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp18 = ((global::haxe.root.StringBuf) (buf) );
								#line 231 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp18.b.Append(global::haxe.root.Std.@string(tmp17));
								#line 232 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp19 = ((global::haxe.root.StringBuf) (buf) );
								#line 232 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp19.b.Append(",");
								#line 233 "haxe/elravan/core/ReadWriteStorage.hx"
								object tmp20 = global::haxe.lang.Runtime.toString(change.@params[2]);
								#line 233 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp21 = ((global::haxe.root.StringBuf) (buf) );
								#line 233 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp21.b.Append(global::haxe.root.Std.@string(tmp20));
								#line 234 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp22 = ((global::haxe.root.StringBuf) (buf) );
								#line 234 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp22.b.Append(":");
								#line 235 "haxe/elravan/core/ReadWriteStorage.hx"
								this.describeValue(((object) (initParams) ), ((global::haxe.root.StringBuf) (buf) ));
								#line 236 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp23 = ((global::haxe.root.StringBuf) (buf) );
								#line 236 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp23.b.Append(")]");
								#line 237 "haxe/elravan/core/ReadWriteStorage.hx"
								break;
							}
							
							
							case 4:
							{
								#line 238 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp24 = ((global::haxe.root.StringBuf) (buf) );
								#line 238 "haxe/elravan/core/ReadWriteStorage.hx"
								// Stat renders its data through describeValue, so object fields
								// inside it appear in sorted order too.
								tmp24.b.Append("[stat(");
								#line 239 "haxe/elravan/core/ReadWriteStorage.hx"
								this.describeValue(((object) (change.@params[0]) ), ((global::haxe.root.StringBuf) (buf) ));
								#line 240 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp25 = ((global::haxe.root.StringBuf) (buf) );
								#line 240 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp25.b.Append(")]");
								#line 241 "haxe/elravan/core/ReadWriteStorage.hx"
								break;
							}
							
							
							// ClientEvent entries add nothing to the text, so they affect neither
							// the description nor its hash.
							case 5:
							{
								#line 242 "haxe/elravan/core/ReadWriteStorage.hx"
								break;
							}
							
						}
						
					}
				}
				#line 245 "haxe/elravan/core/ReadWriteStorage.hx"
				return ((string) (((global::haxe.root.StringBuf) (buf) ).b.ToString()) );
			}
			#line default
		}
		
		
		/// <summary>
		/// Appends a canonical text form of value to buf, recursing through arrays and objects.
		/// Null throws at any depth, so a Set to null, or a Stat holding a null anywhere inside,
		/// cannot be described.
		/// </summary>
		public void describeValue(object value, global::haxe.root.StringBuf buf) {
			unchecked {
				#line 247 "haxe/elravan/core/ReadWriteStorage.hx"
				if (( value == default(object) )) {
					#line 248 "haxe/elravan/core/ReadWriteStorage.hx"
					throw global::haxe.lang.HaxeException.wrap("null value in changes is not supported");
				}
				#line 251 "haxe/elravan/core/ReadWriteStorage.hx"
				// Example: the string hp renders as 'hp', while the number 5 renders as 5 with no
				// quotes, which keeps string and number values apart in the text.
				if (( value is string )) {
					#line 252 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp = ((global::haxe.root.StringBuf) (buf) );
					#line 252 "haxe/elravan/core/ReadWriteStorage.hx"
					tmp.b.Append('\'');
					#line 253 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp1 = ((global::haxe.root.StringBuf) (buf) );
					#line 253 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp2 = tmp1;
					#line 253 "haxe/elravan/core/ReadWriteStorage.hx"
					object tmp3 = global::haxe.root.Std.@string(value);
					#line 253 "haxe/elravan/core/ReadWriteStorage.hx"
					tmp2.b.Append(global::haxe.root.Std.@string(tmp3));
					#line 254 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp4 = ((global::haxe.root.StringBuf) (buf) );
					#line 254 "haxe/elravan/core/ReadWriteStorage.hx"
					tmp4.b.Append('\'');
				}
				else if (( ( ( value is bool ) || ( value is double ) || ( value is int ) || ( value is uint ) ) )) {
					#line 256 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp5 = ((global::haxe.root.StringBuf) (buf) );
					#line 256 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp6 = tmp5;
					#line 256 "haxe/elravan/core/ReadWriteStorage.hx"
					object tmp7 = global::haxe.root.Std.@string(value);
					#line 256 "haxe/elravan/core/ReadWriteStorage.hx"
					tmp6.b.Append(global::haxe.root.Std.@string(tmp7));
				}
				else if (( value is global::haxe.root.Array )) {
					#line 258 "haxe/elravan/core/ReadWriteStorage.hx"
					// Arrays render as their elements between square brackets, separated by
					// commas, with no comma before the first; an empty array gives [].
					global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
					#line 260 "haxe/elravan/core/ReadWriteStorage.hx"
					bool first = true;
					#line 261 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp8 = ((global::haxe.root.StringBuf) (buf) );
					#line 261 "haxe/elravan/core/ReadWriteStorage.hx"
					tmp8.b.Append('[');
					#line 262 "haxe/elravan/core/ReadWriteStorage.hx"
					{
						#line 262 "haxe/elravan/core/ReadWriteStorage.hx"
						int _g = 0;
						#line 262 "haxe/elravan/core/ReadWriteStorage.hx"
						int _g1 = a.length;
						#line 262 "haxe/elravan/core/ReadWriteStorage.hx"
						while (( _g < _g1 )) {
							#line 262 "haxe/elravan/core/ReadWriteStorage.hx"
							int i = _g++;
							#line 263 "haxe/elravan/core/ReadWriteStorage.hx"
							if (first) {
								#line 264 "haxe/elravan/core/ReadWriteStorage.hx"
								first = false;
							}
							else {
								#line 266 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp9 = ((global::haxe.root.StringBuf) (buf) );
								#line 266 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp9.b.Append(",");
							}
							#line 269 "haxe/elravan/core/ReadWriteStorage.hx"
							// Elements are described with the same rules, so a null nested in an
							// array also throws.
							this.describeValue(a[i], ((global::haxe.root.StringBuf) (buf) ));
						}
					}
					#line 271 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp10 = ((global::haxe.root.StringBuf) (buf) );
					#line 271 "haxe/elravan/core/ReadWriteStorage.hx"
					tmp10.b.Append(']');
				}
				else {
					#line 273 "haxe/elravan/core/ReadWriteStorage.hx"
					// Field names are sorted with ordinal comparison before writing, so the text
					// does not depend on the order in which fields were added. Example: fields b
					// then a with values 1 and 'x' render as {a:'x',b:1}.
					global::haxe.root.Array fields = global::haxe.root.Reflect.fields(value);
					#line 274 "haxe/elravan/core/ReadWriteStorage.hx"
					global::System.Array.Sort(((global::System.Array) (((global::haxe.root.Array<object>) (fields) ).__a) ), 0, fields.length, ((global::System.Collections.IComparer) (global::System.StringComparer.Ordinal) ));
					#line 276 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp11 = ((global::haxe.root.StringBuf) (buf) );
					#line 276 "haxe/elravan/core/ReadWriteStorage.hx"
					tmp11.b.Append('{');
					#line 278 "haxe/elravan/core/ReadWriteStorage.hx"
					bool first = true;
					#line 279 "haxe/elravan/core/ReadWriteStorage.hx"
					{
						#line 279 "haxe/elravan/core/ReadWriteStorage.hx"
						int _g = 0;
						#line 279 "haxe/elravan/core/ReadWriteStorage.hx"
						while (( _g < fields.length )) {
							#line 279 "haxe/elravan/core/ReadWriteStorage.hx"
							string _g1 = global::haxe.lang.Runtime.toString(fields[_g]);
							#line 279 "haxe/elravan/core/ReadWriteStorage.hx"
							++_g;
							#line 279 "haxe/elravan/core/ReadWriteStorage.hx"
							string field = ((string) (_g1) );
							#line 280 "haxe/elravan/core/ReadWriteStorage.hx"
							if (first) {
								#line 281 "haxe/elravan/core/ReadWriteStorage.hx"
								first = false;
							}
							else {
								#line 283 "haxe/elravan/core/ReadWriteStorage.hx"
								global::haxe.root.StringBuf tmp12 = ((global::haxe.root.StringBuf) (buf) );
								#line 283 "haxe/elravan/core/ReadWriteStorage.hx"
								tmp12.b.Append(",");
							}
							#line 286 "haxe/elravan/core/ReadWriteStorage.hx"
							global::haxe.root.StringBuf tmp13 = ((global::haxe.root.StringBuf) (buf) );
							#line 286 "haxe/elravan/core/ReadWriteStorage.hx"
							global::haxe.root.StringBuf tmp14 = tmp13;
							#line 286 "haxe/elravan/core/ReadWriteStorage.hx"
							object tmp15 = global::haxe.root.Std.@string(field);
							#line 286 "haxe/elravan/core/ReadWriteStorage.hx"
							tmp14.b.Append(global::haxe.root.Std.@string(tmp15));
							#line 287 "haxe/elravan/core/ReadWriteStorage.hx"
							global::haxe.root.StringBuf tmp16 = ((global::haxe.root.StringBuf) (buf) );
							#line 287 "haxe/elravan/core/ReadWriteStorage.hx"
							tmp16.b.Append(":");
							#line 288 "haxe/elravan/core/ReadWriteStorage.hx"
							// Field values recurse too, so nested objects are sorted at every
							// level.
							this.describeValue(global::haxe.root.Reflect.field(value, ((string) (field) )), ((global::haxe.root.StringBuf) (buf) ));
						}
					}
					#line 291 "haxe/elravan/core/ReadWriteStorage.hx"
					global::haxe.root.StringBuf tmp17 = ((global::haxe.root.StringBuf) (buf) );
					#line 291 "haxe/elravan/core/ReadWriteStorage.hx"
					tmp17.b.Append('}');
				}
			}
			#line default
		}
		
		
		/// <summary>
		/// Hands over the pending list and starts an empty one. The caller owns the returned array,
		/// and state itself is not touched.
		/// </summary>
		public global::haxe.root.Array commit() {
			unchecked {
				#line 295 "haxe/elravan/core/ReadWriteStorage.hx"
				global::haxe.root.Array commitedChanges = this.changes;
				#line 296 "haxe/elravan/core/ReadWriteStorage.hx"
				this.changes = new global::haxe.root.Array<object>(new object[]{});
				#line 297 "haxe/elravan/core/ReadWriteStorage.hx"
				return commitedChanges;
			}
			#line default
		}
		
		
		/// <summary>
		/// Undoes pending changes by walking the list from last to first, restoring the old value
		/// of each Set or Delete at its path, then clears the list. Reverse order matters when one
		/// path changed several times. Example: a.b set from 1 to 2, then from 2 to 3, is undone as
		/// 3 back to 2 and then 2 back to 1, leaving 1. Forward order would leave 2.
		/// </summary>
		public void rollback() {
			unchecked {
				#line 301 "haxe/elravan/core/ReadWriteStorage.hx"
				int i = this.changes.length;
				#line 303 "haxe/elravan/core/ReadWriteStorage.hx"
				// i-- > 0 compares before decrementing, so the body sees indexes length-1 down to
				// 0.
				while (( i-- > 0 )) {
					#line 304 "haxe/elravan/core/ReadWriteStorage.hx"
					global::elravan.core.Change change = ((global::elravan.core.Change) (this.changes[i]) );
					#line 305 "haxe/elravan/core/ReadWriteStorage.hx"
					switch (((int) (change.index) )) {
						case 0:
						{
							#line 306 "haxe/elravan/core/ReadWriteStorage.hx"
							// Position 2 holds the value the Set replaced; see Change.Set.
							object oldValue = change.@params[2];
							#line 307 "haxe/elravan/core/ReadWriteStorage.hx"
							global::haxe.root.Array path = ((global::haxe.root.Array) (change.@params[0]) );
							#line 309 "haxe/elravan/core/ReadWriteStorage.hx"
							object node = this.data;
							#line 310 "haxe/elravan/core/ReadWriteStorage.hx"
							// Every path part but the last is a container to walk through; the
							// last names the field to restore.
							int lastIndex = ( path.length - 1 );
							#line 311 "haxe/elravan/core/ReadWriteStorage.hx"
							{
								#line 311 "haxe/elravan/core/ReadWriteStorage.hx"
								int _g = 0;
								#line 311 "haxe/elravan/core/ReadWriteStorage.hx"
								int _g1 = path.length;
								#line 311 "haxe/elravan/core/ReadWriteStorage.hx"
								while (( _g < _g1 )) {
									#line 311 "haxe/elravan/core/ReadWriteStorage.hx"
									int i1 = _g++;
									#line 312 "haxe/elravan/core/ReadWriteStorage.hx"
									string part = global::haxe.lang.Runtime.toString(path[i1]);
									#line 313 "haxe/elravan/core/ReadWriteStorage.hx"
									if (( i1 == lastIndex )) {
										#line 314 "haxe/elravan/core/ReadWriteStorage.hx"
										// A null old value is undone by removing the field rather
										// than storing null.
										if (( oldValue == default(object) )) {
											#line 315 "haxe/elravan/core/ReadWriteStorage.hx"
											global::haxe.root.Reflect.deleteField(node, ((string) (part) ));
										}
										else {
											#line 317 "haxe/elravan/core/ReadWriteStorage.hx"
											global::haxe.root.Reflect.setField(node, ((string) (part) ), ((object) (oldValue) ));
										}
									}
									else {
										#line 320 "haxe/elravan/core/ReadWriteStorage.hx"
										object n = global::haxe.root.Reflect.field(node, ((string) (part) ));
										#line 321 "haxe/elravan/core/ReadWriteStorage.hx"
										// A container missing on the way is recreated as an empty
										// object so the old value can be put back, and the
										// recreation is recorded through addSetChange.
										if (( n == default(object) )) {
											#line 322 "haxe/elravan/core/ReadWriteStorage.hx"
											n = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
											#line 323 "haxe/elravan/core/ReadWriteStorage.hx"
											global::haxe.root.Reflect.setField(node, ((string) (part) ), ((object) (n) ));
											#line 324 "haxe/elravan/core/ReadWriteStorage.hx"
											// This entry is appended past the index the loop is
											// counting down from. It is never visited, and the
											// reset at the end drops it.
											this.addSetChange(path.slice(0, ( i1 + 1 )), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ), ((object) (null) ));
										}
										#line 326 "haxe/elravan/core/ReadWriteStorage.hx"
										node = n;
									}
								}
							}
							#line 328 "haxe/elravan/core/ReadWriteStorage.hx"
							break;
						}
						
						
						case 1:
						{
							#line 329 "haxe/elravan/core/ReadWriteStorage.hx"
							// Undoing a Delete mirrors the Set case: the removed value goes back
							// at its path, and missing containers are recreated the same way.
							object oldValue = change.@params[1];
							#line 331 "haxe/elravan/core/ReadWriteStorage.hx"
							global::haxe.root.Array path = ((global::haxe.root.Array) (change.@params[0]) );
							#line 333 "haxe/elravan/core/ReadWriteStorage.hx"
							object node = this.data;
							#line 334 "haxe/elravan/core/ReadWriteStorage.hx"
							int lastIndex = ( path.length - 1 );
							#line 335 "haxe/elravan/core/ReadWriteStorage.hx"
							{
								#line 335 "haxe/elravan/core/ReadWriteStorage.hx"
								int _g = 0;
								#line 335 "haxe/elravan/core/ReadWriteStorage.hx"
								int _g1 = path.length;
								#line 335 "haxe/elravan/core/ReadWriteStorage.hx"
								while (( _g < _g1 )) {
									#line 335 "haxe/elravan/core/ReadWriteStorage.hx"
									int i1 = _g++;
									#line 336 "haxe/elravan/core/ReadWriteStorage.hx"
									string part = global::haxe.lang.Runtime.toString(path[i1]);
									#line 337 "haxe/elravan/core/ReadWriteStorage.hx"
									if (( i1 == lastIndex )) {
										#line 338 "haxe/elravan/core/ReadWriteStorage.hx"
										// Same null rule as for Set: no old value means the field
										// is removed.
										if (( oldValue == default(object) )) {
											#line 339 "haxe/elravan/core/ReadWriteStorage.hx"
											global::haxe.root.Reflect.deleteField(node, ((string) (part) ));
										}
										else {
											#line 341 "haxe/elravan/core/ReadWriteStorage.hx"
											global::haxe.root.Reflect.setField(node, ((string) (part) ), ((object) (oldValue) ));
										}
									}
									else {
										#line 344 "haxe/elravan/core/ReadWriteStorage.hx"
										object n = global::haxe.root.Reflect.field(node, ((string) (part) ));
										#line 345 "haxe/elravan/core/ReadWriteStorage.hx"
										if (( n == default(object) )) {
											#line 346 "haxe/elravan/core/ReadWriteStorage.hx"
											n = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
											#line 347 "haxe/elravan/core/ReadWriteStorage.hx"
											global::haxe.root.Reflect.setField(node, ((string) (part) ), ((object) (n) ));
											#line 348 "haxe/elravan/core/ReadWriteStorage.hx"
											this.addSetChange(path.slice(0, ( i1 + 1 )), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ), ((object) (null) ));
										}
										#line 350 "haxe/elravan/core/ReadWriteStorage.hx"
										node = n;
									}
								}
							}
							#line 352 "haxe/elravan/core/ReadWriteStorage.hx"
							break;
						}
						
						
						// UseService, CreateService, Stat and ClientEvent entries change nothing
						// in state here; they are dropped along with the list.
						default:
						{
							#line 353 "haxe/elravan/core/ReadWriteStorage.hx"
							break;
						}
						
					}
					
				}
				#line 356 "haxe/elravan/core/ReadWriteStorage.hx"
				// Clearing after the loop leaves no pending changes, so a later commit returns
				// only what happens after this rollback.
				this.changes = new global::haxe.root.Array<object>(new object[]{});
			}
			#line default
		}
		
		
		/// <summary>
		/// Reflective writes for the three fields declared here; other names go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
				switch (hash) {
					case 1876668690:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						this.validateModification = ((global::haxe.lang.Function) (value) );
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return value;
					}
					
					
					case 1349226602:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						this.writeLock = global::haxe.lang.Runtime.toBool(value);
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return value;
					}
					
					
					case 1288483075:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						this.changes = ((global::haxe.root.Array) (value) );
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return value;
					}
					
					
					default:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
		}
		
		
		/// <summary>
		/// Reflective reads return closures for this class's methods and the current values of
		/// validateModification, writeLock and changes. Other names go to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
				switch (hash) {
					case 522700836:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("rollback") ), 522700836)) );
					}
					
					
					case 1194225655:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("commit") ), 1194225655)) );
					}
					
					
					case 1741174630:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("describeValue") ), 1741174630)) );
					}
					
					
					case 1978289486:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("generateChangesDescription") ), 1978289486)) );
					}
					
					
					case 1876668690:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((object) (this.validateModification) );
					}
					
					
					case 1498403274:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("_delete") ), 1498403274)) );
					}
					
					
					case 1059250339:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("_set") ), 1059250339)) );
					}
					
					
					case 609887164:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("addDeleteChange") ), 609887164)) );
					}
					
					
					case 376318033:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("addSetChange") ), 376318033)) );
					}
					
					
					case 132617964:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("setData") ), 132617964)) );
					}
					
					
					case 1349226602:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((bool) (this.writeLock) );
					}
					
					
					case 1288483075:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((object) (this.changes) );
					}
					
					
					default:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
		}
		
		
		/// <summary>
		/// Some methods are routed through Runtime.slowCallField by name instead of having their
		/// arguments unpacked here. The rest of this class's methods are called directly, and
		/// unknown names go to the base class.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			unchecked {
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
				switch (hash) {
					case 132617964:
					case 376318033:
					case 609887164:
					case 1059250339:
					case 1498403274:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return global::haxe.lang.Runtime.slowCallField(this, ((string) (@field) ), ((global::haxe.root.Array) (dynargs) ));
					}
					
					
					case 522700836:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						this.rollback();
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						break;
					}
					
					
					case 1194225655:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return this.commit();
					}
					
					
					case 1741174630:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						this.describeValue(((object) (dynargs[0]) ), ((global::haxe.root.StringBuf) (dynargs[1]) ));
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						break;
					}
					
					
					case 1978289486:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return this.generateChangesDescription();
					}
					
					
					default:
					{
						#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's data fields before the base class's list.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
				baseArr.push("validateModification");
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
				baseArr.push("writeLock");
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
				baseArr.push("changes");
				{
					#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
					base.__hx_getFields(baseArr);
				}
				#line 161 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
		}
	}
}


#pragma warning restore 109
