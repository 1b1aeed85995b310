namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// A stored service result waiting to be used: its id, its type and its data.
	/// </summary>
	public class ServiceData : global::elravan.clientapi.IDispatcher {
		public ServiceData(object value) {
			if (global::haxe.root.Reflect.hasField(value, "data")) {
				this._data = global::haxe.lang.Runtime.getField(value, "data", 1113806378, true);
			}
			
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}
		
		
		public event global::System.Action<string> typeChanged;
		
		public event global::System.Action<string> idChanged;
		
		public event global::System.Action<object> dataChanged;
		
		
		public string type {
			get {
				return this._get_type();
			}
		}
		
		
		public string id {
			get {
				return this._get_id();
			}
		}
		
		
		public object data {
			get {
				return this._get_data();
			}
		}
		
		
		protected object _get_data() {
			return this._data;
		}
		
		
		protected string _get_id() {
			return this._id;
		}
		
		
		protected string _get_type() {
			return this._type;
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
				case "data":
				{
					if ( ! (hasNext) ) {
						this._data = value;
						global::System.Action<object> dataChanged = this.dataChanged;
						if (( dataChanged != null )) {
							dataChanged(this._data);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: data");
					}
					
					break;
				}
				
				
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
				
				
				case "type":
				{
					if ( ! (hasNext) ) {
						this._type = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> typeChanged = this.typeChanged;
						if (( typeChanged != null )) {
							typeChanged(this._type);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: type");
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
		
		
		protected object _data;
		
		protected string _id;
		
		protected string _type;
		
	}
}
