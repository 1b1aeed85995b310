namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// The client's typed view of the game state: the "self" branch of the state that the shared
	/// logic keeps, built from its dynamic form and kept current by replaying the logic's changes.
	/// </summary>
	public class GameData : global::elravan.clientapi.IDispatcher {
		public GameData(object value) {
			this._self = new global::evtedor.slapi.stateTypes.PlayerData(global::haxe.lang.Runtime.getField(value, "self", 1280347020, true));
		}
		
		
		public event global::System.Action<global::evtedor.slapi.stateTypes.PlayerData> selfChanged;
		
		
		public global::evtedor.slapi.stateTypes.PlayerData self {
			get {
				return this._get_self();
			}
		}
		
		
		protected global::evtedor.slapi.stateTypes.PlayerData _get_self() {
			return this._self;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool hasNext = path.Count > 0;
			switch (key) {
				case "self":
				{
					if ( ! (hasNext) ) {
						this._self = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.PlayerData(value);
						global::System.Action<global::evtedor.slapi.stateTypes.PlayerData> selfChanged = this.selfChanged;
						if (( selfChanged != null )) {
							selfChanged(this._self);
						}
						
					}
					else {
						return this.self.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected global::evtedor.slapi.stateTypes.PlayerData _self;
		
	}
}
