/*
 * Runs commands against a tracked state tree as all-or-nothing steps. The constructor builds a
 * DataStorage for mutable state and a DefStorage for read-only definitions, gets commands and
 * services from overridable factories, and routes haxe.Log.trace into a caller callback. After
 * init loads state, defs and services, each execute checks that command ids rise by exactly one
 * and that times never go back, stores both, runs the command, and returns its result with the
 * committed changes, their text description and that text's hash. Any failure rolls storage back.
 * getPatchedDefs separately builds a patched deep copy of a defs object.
 */
#pragma warning disable 109


namespace elravan.core {
	public class Context : global::haxe.lang.HxObject {
		
		public Context(global::haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// The base initCommands and initServices always throw. Only a subclass that overrides both
		/// can be built through this constructor.
		/// </summary>
		public Context(global::System.Action<string> traceCallback) {
			unchecked {
				#line 13 "haxe/elravan/core/Context.hx"
				global::elravan.core.Context.__hx_ctor_elravan_core_Context(this, traceCallback);
			}
			#line default
		}
		
		
		/// <summary>
		/// Order matters here. Storage and defs exist before initCommands and initServices run, so
		/// overrides can already read them. traceCallback and the global trace hook are set only
		/// afterwards, so trace output from those factories does not reach this callback.
		/// </summary>
		public static void __hx_ctor_elravan_core_Context(global::elravan.core.Context __temp_me32, global::System.Action<string> traceCallback) {
			unchecked {
				#line 17 "haxe/elravan/core/Context.hx"
				__temp_me32.storage = new global::elravan.core.DataStorage();
				#line 20 "haxe/elravan/core/Context.hx"
				__temp_me32.defs = new global::elravan.core.DefStorage();
				#line 21 "haxe/elravan/core/Context.hx"
				__temp_me32.commands = __temp_me32.initCommands();
				#line 22 "haxe/elravan/core/Context.hx"
				__temp_me32.services = __temp_me32.initServices();
				#line 24 "haxe/elravan/core/Context.hx"
				__temp_me32.traceCallback = traceCallback;
				#line 25 "haxe/elravan/core/Context.hx"
				// haxe.Log.trace is a static hook, so this redirects trace output for the whole
				// process. The Context constructed last receives every trace.
				global::haxe.Log.trace = new global::haxe.lang.Closure(__temp_me32, "doTrace", 1229745914);
			}
			#line default
		}
		
		
		public static string getBuildId() {
			
			#line 37 "haxe/elravan/core/Context.hx"
			return "";
		}
		
		
		/// <summary>
		/// Builds an instance without running the constructor body, so storage, defs, commands,
		/// services and traceCallback all stay null.
		/// </summary>
		public static object __hx_createEmpty() {
			unchecked {
				#line 13 "haxe/elravan/core/Context.hx"
				return new global::elravan.core.Context(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
			}
			#line default
		}
		
		
		/// <summary>
		/// Reflective construction: arr[0] must be the trace callback.
		/// </summary>
		public static object __hx_create(global::haxe.root.Array arr) {
			unchecked {
				#line 13 "haxe/elravan/core/Context.hx"
				return new global::elravan.core.Context(((global::System.Action<string>) (arr[0]) ));
			}
			#line default
		}
		
		
		/// <summary>
		/// Mutable state tree. execute commits its pending changes on success and rolls them back
		/// on failure.
		/// </summary>
		public global::elravan.core.DataStorage storage;
		
		/// <summary>
		/// Read-only definitions, replaced as a whole by init or setDefs.
		/// </summary>
		public global::elravan.core.DefStorage defs;
		
		public global::elravan.core.Services services;
		
		/// <summary>
		/// Runs commands by name. execute sets its commandTime field dynamically to the current
		/// command's time and resets it to NaN after each execute or rollback.
		/// </summary>
		public global::elravan.core.ICommands commands;
		
		public global::System.Action<string> traceCallback;
		
		/// <summary>
		/// Factory hook for the command object. This base version always throws, so subclasses must
		/// override it; initServices below works the same way.
		/// </summary>
		public virtual global::elravan.core.ICommands initCommands() {
			
			#line 41 "haxe/elravan/core/Context.hx"
			throw global::haxe.lang.HaxeException.wrap("not implemented");
		}
		
		
		public virtual global::elravan.core.Services initServices() {
			
			#line 46 "haxe/elravan/core/Context.hx"
			throw global::haxe.lang.HaxeException.wrap("not implemented");
		}
		
		
		/// <summary>
		/// Loads a full snapshot in a set order: state first, which also drops pending changes,
		/// then defs, then services.
		/// </summary>
		public virtual void init(object stateData, object defData, global::haxe.root.Array services) {
			unchecked {
				#line 51 "haxe/elravan/core/Context.hx"
				this.storage.setData(stateData);
				#line 52 "haxe/elravan/core/Context.hx"
				this.defs.setData(defData);
				#line 54 "haxe/elravan/core/Context.hx"
				this.services.setServices(services);
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns a deep copy of defs with the patches of each named group applied; defs itself is
		/// never modified. Patches sit under the copy's _patches field as a map from group name to
		/// an object. That object's keys are dot-separated paths and its values replace whatever
		/// sits at those paths. Groups apply in the order given, so when two groups patch the same
		/// path, the later group wins. The copy throws on any null or NaN inside defs.
		/// </summary>
		public virtual object getPatchedDefs(object defs, string[] groups) {
			unchecked {
				#line 57 "haxe/elravan/core/Context.hx"
				object patchedDefs = global::elravan.core.CopyObject.copyObjectDynamic(defs);
				#line 58 "haxe/elravan/core/Context.hx"
				object patches = global::haxe.lang.Runtime.getField(patchedDefs, "_patches", 1073019575, false);
				#line 60 "haxe/elravan/core/Context.hx"
				// Without a _patches field, the unpatched copy is returned and groups are ignored.
				if (( patches == default(object) )) {
					#line 61 "haxe/elravan/core/Context.hx"
					global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "No patches defined", ((double) (0) ), ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"getPatchedDefs", "elravan.core.Context", "Context.hx"}, new int[]{1981972957}, new double[]{100.0})) ));
					#line 62 "haxe/elravan/core/Context.hx"
					return patchedDefs;
				}
				#line 65 "haxe/elravan/core/Context.hx"
				{
					#line 65 "haxe/elravan/core/Context.hx"
					int _g = 0;
					#line 65 "haxe/elravan/core/Context.hx"
					string[] _g1 = groups;
					#line 65 "haxe/elravan/core/Context.hx"
					while (( _g < ((string[]) (_g1) ).Length )) {
						#line 65 "haxe/elravan/core/Context.hx"
						string group = ((string[]) (_g1) )[_g];
						#line 65 "haxe/elravan/core/Context.hx"
						_g++;
						#line 66 "haxe/elravan/core/Context.hx"
						object groupPatches = global::haxe.root.Reflect.field(patches, group);
						#line 68 "haxe/elravan/core/Context.hx"
						// An unknown group name is logged and skipped rather than treated as an
						// error.
						if (( groupPatches == default(object) )) {
							#line 69 "haxe/elravan/core/Context.hx"
							global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat("Skipping unknown def patch group: ", group), ((double) (0) ), ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"getPatchedDefs", "elravan.core.Context", "Context.hx"}, new int[]{1981972957}, new double[]{107.0})) ));
						}
						else {
							#line 71 "haxe/elravan/core/Context.hx"
							{
								#line 71 "haxe/elravan/core/Context.hx"
								int _g2 = 0;
								#line 71 "haxe/elravan/core/Context.hx"
								global::haxe.root.Array _g3 = global::haxe.root.Reflect.fields(groupPatches);
								#line 71 "haxe/elravan/core/Context.hx"
								while (( _g2 < _g3.length )) {
									#line 71 "haxe/elravan/core/Context.hx"
									string _g4 = global::haxe.lang.Runtime.toString(_g3[_g2]);
									#line 71 "haxe/elravan/core/Context.hx"
									++_g2;
									#line 71 "haxe/elravan/core/Context.hx"
									string path = ((string) (_g4) );
									#line 72 "haxe/elravan/core/Context.hx"
									object newValue = global::haxe.root.Reflect.field(groupPatches, ((string) (path) ));
									#line 73 "haxe/elravan/core/Context.hx"
									// Example: key units.archer.hp with value 12 splits into parts
									// units and archer with lastPart hp. The walk below ends at
									// copy.units.archer, and hp is set to 12 there.
									global::haxe.root.Array parts = ((global::haxe.root.Array) (global::haxe.lang.StringExt.split(((string) (path) ), ".")) );
									#line 74 "haxe/elravan/core/Context.hx"
									string lastPart = global::haxe.lang.Runtime.toString(parts.pop());
									#line 76 "haxe/elravan/core/Context.hx"
									object target = patchedDefs;
									#line 78 "haxe/elravan/core/Context.hx"
									{
										#line 78 "haxe/elravan/core/Context.hx"
										int _g5 = 0;
										#line 78 "haxe/elravan/core/Context.hx"
										while (( _g5 < parts.length )) {
											#line 78 "haxe/elravan/core/Context.hx"
											string part = global::haxe.lang.Runtime.toString(parts[_g5]);
											#line 78 "haxe/elravan/core/Context.hx"
											++_g5;
											#line 79 "haxe/elravan/core/Context.hx"
											// Every intermediate step must exist. A missing one
											// throws, and the copy is never returned, so the
											// caller gets nothing partly patched. The final key
											// need not exist, because setField creates it.
											target = global::haxe.root.Reflect.field(target, ((string) (part) ));
											#line 80 "haxe/elravan/core/Context.hx"
											if (( target == default(object) )) {
												#line 81 "haxe/elravan/core/Context.hx"
												throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("No such def path to patch: ", path));
											}
										}
									}
									#line 86 "haxe/elravan/core/Context.hx"
									global::haxe.root.Reflect.setField(target, ((string) (lastPart) ), ((object) (newValue) ));
								}
							}
						}
					}
				}
				#line 88 "haxe/elravan/core/Context.hx"
				return patchedDefs;
			}
			#line default
		}
		
		
		/// <summary>
		/// Replaces only the defs; state and pending changes are untouched.
		/// </summary>
		public void setDefs(object defData) {
			unchecked {
				#line 93 "haxe/elravan/core/Context.hx"
				this.defs.setData(defData);
			}
			#line default
		}
		
		
		public void setServices(global::haxe.root.Array serviceResults) {
			unchecked {
				#line 97 "haxe/elravan/core/Context.hx"
				this.services.setServices(serviceResults);
			}
			#line default
		}
		
		
		public void addServices(global::haxe.root.Array serviceResult) {
			unchecked {
				#line 100 "haxe/elravan/core/Context.hx"
				this.services.addServices(serviceResult);
			}
			#line default
		}
		
		
		/// <summary>
		/// Runs one command as an all-or-nothing step. On success the returned dynamic object
		/// carries the command's result, the committed change list, its description and the
		/// description's hash. Any exception, including a failed id or time check, triggers
		/// rollback and is rethrown.
		/// </summary>
		public virtual object execute(int commandId, double time, string name, global::haxe.root.Array @params) {
			unchecked {
				#line 103 "haxe/elravan/core/Context.hx"
				try {
					#line 104 "haxe/elravan/core/Context.hx"
					// Both checks run before any write, so a rejected command leaves storage
					// untouched. Time is checked before id, so when both are wrong the time error
					// is the one reported.
					this.checkCommandTime(time);
					#line 105 "haxe/elravan/core/Context.hx"
					int id = this.checkCommandId(commandId);
					#line 107 "haxe/elravan/core/Context.hx"
					// Id and time are written through DataStorage._set. They therefore pass the
					// same writeLock and validation checks as the command's own writes.
					this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "options", "lastCommandId"}), ((object) (id) ));
					#line 108 "haxe/elravan/core/Context.hx"
					this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "options", "lastCommandTime"}), ((object) (time) ));
					#line 110 "haxe/elravan/core/Context.hx"
					// commandTime is visible to the command only for the duration of this call. If
					// the command throws, rollback performs the reset to NaN instead of the next
					// line.
					global::haxe.lang.Runtime.setField_f(this.commands, "commandTime", 1784507128, ((double) (time) ));
					#line 111 "haxe/elravan/core/Context.hx"
					object result = this.commands.execute(((string) (name) ), ((global::haxe.root.Array) (@params) ));
					#line 112 "haxe/elravan/core/Context.hx"
					global::haxe.lang.Runtime.setField_f(this.commands, "commandTime", 1784507128, global::haxe.root.Math.NaN);
					#line 114 "haxe/elravan/core/Context.hx"
					// The description must be built before commit. commit swaps in an empty change
					// list, and the description reads the current one.
					string changesDescription = this.storage.generateChangesDescription();
					#line 115 "haxe/elravan/core/Context.hx"
					global::haxe.root.Array changes = this.storage.commit();
					#line 118 "haxe/elravan/core/Context.hx"
					// The hash is taken over the description text, so it depends on the order of
					// changes and on the exact formatting that describeValue produces.
					int hash = global::elravan.core.Utils.hash(changesDescription);
					#line 120 "haxe/elravan/core/Context.hx"
					return new global::haxe.lang.DynamicObject(new int[]{142895325, 1288483075, 1913444537}, new object[]{result, changes, changesDescription}, new int[]{1158164430}, new double[]{hash});
				}
				catch (global::System.Exception ex) {
					global::haxe.lang.Exceptions.exception = ex;
					#line 123 "haxe/elravan/core/Context.hx"
					object e = ((object) (ex) );
					if (((e is global::haxe.lang.HaxeException))) {
						#line 123 "haxe/elravan/core/Context.hx"
						e = ((global::haxe.lang.HaxeException) (ex) ).obj;
					}
					#line 127 "haxe/elravan/core/Context.hx"
					// Undoes the storage changes recorded so far in this run and clears
					// commandTime before the exception continues upward. The bare throw keeps the
					// original exception and stack trace.
					this.rollback();
					#line 129 "haxe/elravan/core/Context.hx"
					throw;
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Resets commandTime to NaN and undoes pending storage changes. It is public, so it can
		/// also discard an unfinished run outside execute.
		/// </summary>
		public virtual void rollback() {
			unchecked {
				#line 134 "haxe/elravan/core/Context.hx"
				global::haxe.lang.Runtime.setField_f(this.commands, "commandTime", 1784507128, global::haxe.root.Math.NaN);
				#line 135 "haxe/elravan/core/Context.hx"
				this.storage.rollback();
			}
			#line default
		}
		
		
		/// <summary>
		/// Reads self.options.lastCommandId. A value missing at any level of that path yields 0, so
		/// a fresh state expects command 1 next.
		/// </summary>
		public virtual int getLastCommandId() {
			unchecked {
				#line 138 "haxe/elravan/core/Context.hx"
				int commandId = 0;
				#line 141 "haxe/elravan/core/Context.hx"
				object tmp = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "options", "lastCommandId"}));
				#line 141 "haxe/elravan/core/Context.hx"
				if (( tmp != null )) {
					#line 141 "haxe/elravan/core/Context.hx"
					commandId = ((int) (global::haxe.lang.Runtime.toInt(tmp)) );
				}
				else {
					#line 143 "haxe/elravan/core/Context.hx"
					commandId = 0;
				}
				#line 146 "haxe/elravan/core/Context.hx"
				return commandId;
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns the id the next command must carry, the stored last id plus one, and throws on
		/// any other id. Example: a stored 7 means only 8 passes, and 8 is returned for storing.
		/// Gaps and repeats are both rejected.
		/// </summary>
		public virtual int checkCommandId(int commandId) {
			unchecked {
				#line 148 "haxe/elravan/core/Context.hx"
				int expectedCommandId = ( this.getLastCommandId() + 1 );
				#line 150 "haxe/elravan/core/Context.hx"
				if (( commandId != expectedCommandId )) {
					#line 151 "haxe/elravan/core/Context.hx"
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка выполнения команды с ID, несоответствующим ожидаемому порядку (", global::haxe.lang.Runtime.toString(((object) (commandId) ))), " != "), global::haxe.lang.Runtime.toString(((object) (expectedCommandId) ))), ")"));
				}
				#line 153 "haxe/elravan/core/Context.hx"
				return expectedCommandId;
			}
			#line default
		}
		
		
		/// <summary>
		/// Throws when time is earlier than self.options.lastCommandTime. An equal time passes, so
		/// several commands may share one timestamp. With no stored time the floor is 0.0, so a
		/// first command with a negative time is rejected.
		/// </summary>
		public virtual void checkCommandTime(double time) {
			unchecked {
				#line 156 "haxe/elravan/core/Context.hx"
				double lastTime = 0.0;
				#line 157 "haxe/elravan/core/Context.hx"
				object tmp = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "options", "lastCommandTime"}));
				#line 157 "haxe/elravan/core/Context.hx"
				if (( tmp != null )) {
					#line 157 "haxe/elravan/core/Context.hx"
					lastTime = ((double) (global::haxe.lang.Runtime.toDouble(tmp)) );
				}
				else {
					#line 159 "haxe/elravan/core/Context.hx"
					lastTime = 0.0;
				}
				#line 162 "haxe/elravan/core/Context.hx"
				double tmp1 = lastTime;
				#line 162 "haxe/elravan/core/Context.hx"
				if (( time < tmp1 )) {
					#line 163 "haxe/elravan/core/Context.hx"
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка выполнения команды раньше последней выполненной (", global::haxe.lang.Runtime.toString(((object) (time) ))), " < "), global::haxe.lang.Runtime.toString(((object) (lastTime) ))), ")"));
				}
			}
			#line default
		}
		
		
		/// <summary>
		/// Target of the global trace hook. It formats the traced value and any extra trace
		/// arguments into one string for traceCallback.
		/// </summary>
		public virtual void doTrace(object v, object infos) {
			unchecked {
				#line 165 "haxe/elravan/core/Context.hx"
				global::elravan.core.Context _gthis = this;
				#line 166 "haxe/elravan/core/Context.hx"
				global::haxe.root.Array customParams = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(infos, "customParams", 1830310359, true)) );
				#line 168 "haxe/elravan/core/Context.hx"
				// Without customParams, only the traced value is passed on.
				if (( customParams == default(object) )) {
					#line 169 "haxe/elravan/core/Context.hx"
					_gthis.traceCallback.Invoke(global::haxe.root.Std.@string(v));
				}
				else {
					#line 172 "haxe/elravan/core/Context.hx"
					// Example: a trace of hp with extra arguments 3 and true gives customParams
					// [3, true] and the message "hp 3 true".
					global::haxe.root.Array strings = new global::haxe.root.Array<object>(new object[]{global::haxe.root.Std.@string(v)});
					#line 173 "haxe/elravan/core/Context.hx"
					{
						#line 173 "haxe/elravan/core/Context.hx"
						int _g = 0;
						#line 173 "haxe/elravan/core/Context.hx"
						global::haxe.root.Array _g1 = customParams;
						#line 173 "haxe/elravan/core/Context.hx"
						while (( _g < _g1.length )) {
							#line 173 "haxe/elravan/core/Context.hx"
							object value = _g1[_g];
							#line 173 "haxe/elravan/core/Context.hx"
							_g++;
							#line 174 "haxe/elravan/core/Context.hx"
							strings.push(global::haxe.root.Std.@string(value));
						}
					}
					#line 177 "haxe/elravan/core/Context.hx"
					string actualMessage = global::haxe.lang.Runtime.toString(strings.join(" "));
					#line 179 "haxe/elravan/core/Context.hx"
					_gthis.traceCallback.Invoke(((string) (actualMessage) ));
				}
			}
			#line default
		}
		
		
		/// <summary>
		/// Reflective field writes dispatch on the field's hash. Names not handled here fall back
		/// to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 629240170:
					{
						this.traceCallback = ((global::System.Action<string>) (value) );
						return value;
					}
					
					
					case 1045803208:
					{
						this.commands = ((global::elravan.core.ICommands) (value) );
						return value;
					}
					
					
					case 1699451550:
					{
						this.services = ((global::elravan.core.Services) (value) );
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::elravan.core.DefStorage) (value) );
						return value;
					}
					
					
					case 1151917883:
					{
						this.storage = ((global::elravan.core.DataStorage) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Reflective reads return a Closure bound to this instance for method names and the
		/// current value for data fields. Any other name goes to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1229745914:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("doTrace") ), 1229745914)) );
					}
					
					
					case 524160784:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("checkCommandTime") ), 524160784)) );
					}
					
					
					case 861653022:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("checkCommandId") ), 861653022)) );
					}
					
					
					case 889085530:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getLastCommandId") ), 889085530)) );
					}
					
					
					case 522700836:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("rollback") ), 522700836)) );
					}
					
					
					case 1275922997:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("execute") ), 1275922997)) );
					}
					
					
					case 380094943:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("addServices") ), 380094943)) );
					}
					
					
					case 363617376:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("setServices") ), 363617376)) );
					}
					
					
					case 132813776:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("setDefs") ), 132813776)) );
					}
					
					
					case 18846431:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("getPatchedDefs") ), 18846431)) );
					}
					
					
					case 1169898256:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("init") ), 1169898256)) );
					}
					
					
					case 167909838:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("initServices") ), 167909838)) );
					}
					
					
					case 1661745144:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("initCommands") ), 1661745144)) );
					}
					
					
					case 629240170:
					{
						return ((object) (this.traceCallback) );
					}
					
					
					case 1045803208:
					{
						return ((object) (this.commands) );
					}
					
					
					case 1699451550:
					{
						return ((object) (this.services) );
					}
					
					
					case 1114002190:
					{
						return ((object) (this.defs) );
					}
					
					
					case 1151917883:
					{
						return ((object) (this.storage) );
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			unchecked {
				switch (hash) {
					case 1229745914:
					{
						this.doTrace(((object) (dynargs[0]) ), ((object) (dynargs[1]) ));
						break;
					}
					
					
					case 524160784:
					{
						this.checkCommandTime(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ));
						break;
					}
					
					
					case 861653022:
					{
						return this.checkCommandId(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					}
					
					
					case 889085530:
					{
						return this.getLastCommandId();
					}
					
					
					case 522700836:
					{
						this.rollback();
						break;
					}
					
					
					case 1275922997:
					{
						return this.execute(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((double) (global::haxe.lang.Runtime.toDouble(dynargs[1])) ), global::haxe.lang.Runtime.toString(dynargs[2]), ((global::haxe.root.Array) (dynargs[3]) ));
					}
					
					
					case 380094943:
					{
						this.addServices(((global::haxe.root.Array) (dynargs[0]) ));
						break;
					}
					
					
					case 363617376:
					{
						this.setServices(((global::haxe.root.Array) (dynargs[0]) ));
						break;
					}
					
					
					case 132813776:
					{
						this.setDefs(((object) (dynargs[0]) ));
						break;
					}
					
					
					case 18846431:
					{
						return this.getPatchedDefs(((object) (dynargs[0]) ), ((string[]) (dynargs[1]) ));
					}
					
					
					case 1169898256:
					{
						this.init(((object) (dynargs[0]) ), ((object) (dynargs[1]) ), ((global::haxe.root.Array) (dynargs[2]) ));
						break;
					}
					
					
					case 167909838:
					{
						return this.initServices();
					}
					
					
					case 1661745144:
					{
						return this.initCommands();
					}
					
					
					default:
					{
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
			}
			return default(object);
		}
		
		
		/// <summary>
		/// Lists this class's data fields for reflection, then adds the base class's; methods are
		/// not listed.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("traceCallback");
				baseArr.push("commands");
				baseArr.push("services");
				baseArr.push("defs");
				baseArr.push("storage");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
	}
}


#pragma warning restore 109
