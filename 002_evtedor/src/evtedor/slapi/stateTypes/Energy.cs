namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// Stored energy: the amount at the last spend and when it was spent (ms); the current amount
	/// is worked out from these and the refill rate.
	/// </summary>
	public class Energy : global::elravan.clientapi.IDispatcher {
		public Energy(object value) {
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			this._lastSpentTimestamp = global::haxe.lang.Runtime.getField_f(value, "lastSpentTimestamp", 957579390, true);
		}
		
		
		public event global::System.Action<double> lastSpentTimestampChanged;
		
		public event global::System.Action<int> amountChanged;
		
		
		public double lastSpentTimestamp {
			get {
				return this._get_lastSpentTimestamp();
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
		
		
		protected double _get_lastSpentTimestamp() {
			return this._lastSpentTimestamp;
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
				
				
				case "lastSpentTimestamp":
				{
					if ( ! (hasNext) ) {
						this._lastSpentTimestamp = global::haxe.lang.Runtime.toDouble(value);
						global::System.Action<double> lastSpentTimestampChanged = this.lastSpentTimestampChanged;
						if (( lastSpentTimestampChanged != null )) {
							lastSpentTimestampChanged(this._lastSpentTimestamp);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastSpentTimestamp");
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
		
		protected double _lastSpentTimestamp;
		
	}
}
