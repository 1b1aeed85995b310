#pragma warning disable 109
namespace evtedor {
	/// <summary>
	/// The game's context: the core context with the game's command dispatcher, its services and
	/// every game module. The same class is handed to each module and service handler.
	/// </summary>
	public class Context : global::elravan.core.Context {
		
		public Context(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public Context(global::System.Action<string> traceCallback) : base(global::haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				global::evtedor.Context.__hx_ctor_evtedor_Context(this, traceCallback);
			}
		}
		
		
		/// <summary>
		/// The core constructor runs first and asks for the commands and services; both reach the
		/// modules only while a command runs, so the modules are built after it.
		/// </summary>
		public static void __hx_ctor_evtedor_Context(global::evtedor.Context __temp_me70, global::System.Action<string> traceCallback) {
			unchecked {
				global::elravan.core.Context.__hx_ctor_elravan_core_Context(__temp_me70, traceCallback);
				__temp_me70.modules = new global::evtedor.modules.Modules();
				__temp_me70.modules.init(__temp_me70);
			}
		}
		
		
		public static new object __hx_createEmpty() {
			unchecked {
				return new global::evtedor.Context(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
			}
		}
		
		
		public static new object __hx_create(global::haxe.root.Array arr) {
			unchecked {
				return new global::evtedor.Context(((global::System.Action<string>) (arr[0]) ));
			}
		}
		
		
		public global::evtedor.modules.Modules modules;
		
		public override global::elravan.core.ICommands initCommands() {
			unchecked {
				return new global::evtedor.EvtedorCommands(this);
			}
		}
		
		
		public override global::elravan.core.Services initServices() {
			unchecked {
				return new global::evtedor.EvtedorServices(this);
			}
		}
		
		
		/// <summary>
		/// A stat record for the analytics of one resource change, or null while the player has no
		/// analytics id (set by setMellanoId); callers then record no Stat change.
		/// </summary>
		public virtual object createResourceChangeStat(global::evtedor.modules.ResourceChangeType type, global::evtedor.modules.ResourceChangeReason reason) {
			unchecked {
				string distinctId = global::haxe.lang.Runtime.toString(this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "mellanoDistinctId"})));
				if (( distinctId == default(string) )) {
					return default(object);
				}
				return global::evtedor.modules._Stats.ResourceChangeStat_Impl_._new(distinctId, this.getTimeZone(), type, reason);
			}
		}
		
		
		/// <summary>
		/// The player's time zone from the stored tzOffset (milliseconds east of UTC), e.g. 10800000
		/// gives "UTC+03:00" and -16200000 gives "UTC-04:30"; "UTC" before the first session.
		/// </summary>
		public virtual string getTimeZone() {
			unchecked {
				object tzOffset = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tzOffset"}));
				if (( tzOffset == default(object) )) {
					return "UTC";
				}
				int minutes = ((int) (global::System.Math.Round(( global::haxe.lang.Runtime.toDouble(tzOffset) / 60000.0 ))) );
				string sign = ( ( minutes < 0 ) ? ("-") : ("+") );
				minutes = global::System.Math.Abs(minutes);
				return global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("UTC", sign), global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, "{0:00}:{1:00}", minutes / 60, minutes % 60));
			}
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2012930631:
					{
						this.modules = ((global::evtedor.modules.Modules) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2012930631:
					{
						return ((object) (this.modules) );
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("modules");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
	}
}


#pragma warning restore 109
