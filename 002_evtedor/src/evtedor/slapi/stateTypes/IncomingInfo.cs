namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// Something a friend sent (gift, wish, help request): its id, the sender, and whether it is new.
	/// </summary>
	public class IncomingInfo : global::elravan.clientapi.IDispatcher {
		public IncomingInfo(object value) {
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._isNew = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isNew", 1095891606, true));
			this._senderId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "senderId", 1812864752, true));
		}
		
		
		public event global::System.Action<string> senderIdChanged;
		
		public event global::System.Action<bool> isNewChanged;
		
		public event global::System.Action<string> idChanged;
		
		
		public string senderId {
			get {
				return this._get_senderId();
			}
		}
		
		
		public bool isNew {
			get {
				return this._get_isNew();
			}
		}
		
		
		public string id {
			get {
				return this._get_id();
			}
		}
		
		
		protected string _get_id() {
			return this._id;
		}
		
		
		protected bool _get_isNew() {
			return this._isNew;
		}
		
		
		protected string _get_senderId() {
			return this._senderId;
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
				case "id":
				{
					if ( ! (hasNext) ) {
						this._id = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> idChanged = this.idChanged;
						if (( idChanged != null )) {
							idChanged(this._id);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: id");
					}
					
					break;
				}
				
				
				case "isNew":
				{
					if ( ! (hasNext) ) {
						this._isNew = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> isNewChanged = this.isNewChanged;
						if (( isNewChanged != null )) {
							isNewChanged(this._isNew);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isNew");
					}
					
					break;
				}
				
				
				case "senderId":
				{
					if ( ! (hasNext) ) {
						this._senderId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> senderIdChanged = this.senderIdChanged;
						if (( senderIdChanged != null )) {
							senderIdChanged(this._senderId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: senderId");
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
		
		
		protected string _id;
		
		protected bool _isNew;
		
		protected string _senderId;
		
	}
}
