namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// An upgrade installed on an owned weapon: which upgrade and its delivery state.
	/// </summary>
	public class OwnedUpgrade : global::elravan.clientapi.IDispatcher {
		public OwnedUpgrade(object value) {
			this._state = new global::evtedor.slapi.stateTypes.ItemState(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			this._upgradeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "upgradeId", 1518162839, true));
		}
		
		
		public event global::System.Action<string> upgradeIdChanged;
		
		public event global::System.Action<global::evtedor.slapi.stateTypes.ItemState> stateChanged;
		
		
		public string upgradeId {
			get {
				return this._get_upgradeId();
			}
		}
		
		
		public global::evtedor.slapi.stateTypes.ItemState state {
			get {
				return this._get_state();
			}
		}
		
		
		protected global::evtedor.slapi.stateTypes.ItemState _get_state() {
			return this._state;
		}
		
		
		protected string _get_upgradeId() {
			return this._upgradeId;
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
				case "state":
				{
					if ( ! (hasNext) ) {
						this._state = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.ItemState(value);
						global::System.Action<global::evtedor.slapi.stateTypes.ItemState> stateChanged = this.stateChanged;
						if (( stateChanged != null )) {
							stateChanged(this._state);
						}
						
					}
					else {
						return this.state.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "upgradeId":
				{
					if ( ! (hasNext) ) {
						this._upgradeId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> upgradeIdChanged = this.upgradeIdChanged;
						if (( upgradeIdChanged != null )) {
							upgradeIdChanged(this._upgradeId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: upgradeId");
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
		
		
		protected global::evtedor.slapi.stateTypes.ItemState _state;
		
		protected string _upgradeId;
		
	}
}
