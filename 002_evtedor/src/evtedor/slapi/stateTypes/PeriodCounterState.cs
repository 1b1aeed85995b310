namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// A period counter: its definition id, what is left of it and when it is reset next (ms).
	/// </summary>
	public class PeriodCounterState : global::elravan.clientapi.IDispatcher {
		public PeriodCounterState(object value) {
			this._count = ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._nextPeriodTime = global::haxe.lang.Runtime.getField_f(value, "nextPeriodTime", 1723647105, true);
		}
		
		
		public event global::System.Action<double> nextPeriodTimeChanged;
		
		public event global::System.Action<string> idChanged;
		
		public event global::System.Action<int> countChanged;
		
		
		public double nextPeriodTime {
			get {
				return this._get_nextPeriodTime();
			}
		}
		
		
		public string id {
			get {
				return this._get_id();
			}
		}
		
		
		public int count {
			get {
				return this._get_count();
			}
		}
		
		
		protected int _get_count() {
			return this._count;
		}
		
		
		protected string _get_id() {
			return this._id;
		}
		
		
		protected double _get_nextPeriodTime() {
			return this._nextPeriodTime;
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
				case "count":
				{
					if ( ! (hasNext) ) {
						this._count = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> countChanged = this.countChanged;
						if (( countChanged != null )) {
							countChanged(this._count);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: count");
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
				
				
				case "nextPeriodTime":
				{
					if ( ! (hasNext) ) {
						this._nextPeriodTime = global::haxe.lang.Runtime.toDouble(value);
						global::System.Action<double> nextPeriodTimeChanged = this.nextPeriodTimeChanged;
						if (( nextPeriodTimeChanged != null )) {
							nextPeriodTimeChanged(this._nextPeriodTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: nextPeriodTime");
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
		
		
		protected int _count;
		
		protected string _id;
		
		protected double _nextPeriodTime;
		
	}
}
