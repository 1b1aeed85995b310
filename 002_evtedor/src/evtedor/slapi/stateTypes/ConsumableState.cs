namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// How many of a consumable the player has, and whether it is locked.
	/// </summary>
	public class ConsumableState : global::elravan.clientapi.IDispatcher {
		public ConsumableState(object value) {
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			if (global::haxe.root.Reflect.hasField(value, "isLocked")) {
				this._isLocked = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isLocked", 842047636, true));
			}
			
		}
		
		
		public event global::System.Action<bool> isLockedChanged;
		
		public event global::System.Action<int> amountChanged;
		
		
		public bool isLocked {
			get {
				return this._get_isLocked();
			}
		}
		
		
		public int amount {
			get {
				return this._get_amount();
			}
		}
		
		
		protected int _get_amount() {
			return this._amount;
		}
		
		
		protected bool _get_isLocked() {
			return this._isLocked;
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
				case "amount":
				{
					if ( ! (hasNext) ) {
						this._amount = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> amountChanged = this.amountChanged;
						if (( amountChanged != null )) {
							amountChanged(this._amount);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
					
					break;
				}
				
				
				case "isLocked":
				{
					if ( ! (hasNext) ) {
						this._isLocked = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> isLockedChanged = this.isLockedChanged;
						if (( isLockedChanged != null )) {
							isLockedChanged(this._isLocked);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isLocked");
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
		
		
		protected int _amount;
		
		protected bool _isLocked;
		
	}
}
