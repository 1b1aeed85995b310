namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// Delivery state of a weapon or upgrade: "Ready" or "Delivering", with its start and end time (ms).
	/// </summary>
	public class ItemState : global::elravan.clientapi.IDispatcher {
		public ItemState(object value) {
			this._endTime = ((long) (global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true)) );
			this._startTime = ((long) (global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true)) );
			this._stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stateId", 912399436, true));
		}
		
		
		public event global::System.Action<string> stateIdChanged;
		
		public event global::System.Action<long> startTimeChanged;
		
		public event global::System.Action<long> endTimeChanged;
		
		
		public string stateId {
			get {
				return this._get_stateId();
			}
		}
		
		
		public long startTime {
			get {
				return this._get_startTime();
			}
		}
		
		
		public long endTime {
			get {
				return this._get_endTime();
			}
		}
		
		
		protected long _get_endTime() {
			return this._endTime;
		}
		
		
		protected long _get_startTime() {
			return this._startTime;
		}
		
		
		protected string _get_stateId() {
			return this._stateId;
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
				case "endTime":
				{
					if ( ! (hasNext) ) {
						this._endTime = ((long) (global::haxe.lang.Runtime.toDouble(value)) );
						global::System.Action<long> endTimeChanged = this.endTimeChanged;
						if (( endTimeChanged != null )) {
							endTimeChanged(this._endTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
					
					break;
				}
				
				
				case "startTime":
				{
					if ( ! (hasNext) ) {
						this._startTime = ((long) (global::haxe.lang.Runtime.toDouble(value)) );
						global::System.Action<long> startTimeChanged = this.startTimeChanged;
						if (( startTimeChanged != null )) {
							startTimeChanged(this._startTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
					
					break;
				}
				
				
				case "stateId":
				{
					if ( ! (hasNext) ) {
						this._stateId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> stateIdChanged = this.stateIdChanged;
						if (( stateIdChanged != null )) {
							stateIdChanged(this._stateId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: stateId");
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
		
		
		protected long _endTime;
		
		protected long _startTime;
		
		protected string _stateId;
		
	}
}
