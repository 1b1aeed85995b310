namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// A tutorial step of this session: the step it belongs to and whether it has triggered.
	/// </summary>
	public class TutorialState : global::elravan.clientapi.IDispatcher {
		public TutorialState(object value) {
			this._baseId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "baseId", 1428688460, true));
			this._hasTriggered = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "hasTriggered", 1771786461, true));
		}
		
		
		public event global::System.Action<bool> hasTriggeredChanged;
		
		public event global::System.Action<string> baseIdChanged;
		
		
		public bool hasTriggered {
			get {
				return this._get_hasTriggered();
			}
		}
		
		
		public string baseId {
			get {
				return this._get_baseId();
			}
		}
		
		
		protected string _get_baseId() {
			return this._baseId;
		}
		
		
		protected bool _get_hasTriggered() {
			return this._hasTriggered;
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
				case "baseId":
				{
					if ( ! (hasNext) ) {
						this._baseId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> baseIdChanged = this.baseIdChanged;
						if (( baseIdChanged != null )) {
							baseIdChanged(this._baseId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: baseId");
					}
					
					break;
				}
				
				
				case "hasTriggered":
				{
					if ( ! (hasNext) ) {
						this._hasTriggered = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> hasTriggeredChanged = this.hasTriggeredChanged;
						if (( hasTriggeredChanged != null )) {
							hasTriggeredChanged(this._hasTriggered);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: hasTriggered");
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
		
		
		protected string _baseId;
		
		protected bool _hasTriggered;
		
	}
}
