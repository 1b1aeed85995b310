/*
 * Holds a typed copy of one offer's flags, counter and optional end time. The constructor fills it
 * from a dynamic object, and Dispatch keeps it current as changes are replayed. Every field is a
 * leaf: a change must name the field itself, replaces its value and raises that field's event with
 * the new value. Any longer path throws. endTime is the only nullable field, and it is left
 * without a value when absent from the source or set to null.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// One offer shown to the player: its definition id, whether it was bought or triggered, how
	/// many events it has counted and when it ends.
	/// </summary>
	public class OfferState : global::elravan.clientapi.IDispatcher {
		public OfferState(object value) {
			this._bought = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "bought", 1712863787, true));
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			// endTime is optional. When the field is missing, _endTime stays null and the endTime
			// property returns null.
			if (global::haxe.root.Reflect.hasField(value, "endTime")) {
				this._endTime = new double?(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true)));
			}
			
			// The double from getField_f is truncated toward zero by the int cast, so 4.9 would
			// give 4.
			this._eventCount = ((int) (global::haxe.lang.Runtime.getField_f(value, "eventCount", 1186877013, true)) );
			this._hasTriggered = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "hasTriggered", 1771786461, true));
		}
		
		
		public event global::System.Action<bool> hasTriggeredChanged;
		
		public event global::System.Action<int> eventCountChanged;
		
		public event global::System.Action<double?> endTimeChanged;
		
		public event global::System.Action<string> defIdChanged;
		
		public event global::System.Action<bool> boughtChanged;
		
		
		public bool hasTriggered {
			get {
				return this._get_hasTriggered();
			}
		}
		
		
		public int eventCount {
			get {
				return this._get_eventCount();
			}
		}
		
		
		public double? endTime {
			get {
				return this._get_endTime();
			}
		}
		
		
		public string defId {
			get {
				return this._get_defId();
			}
		}
		
		
		public bool bought {
			get {
				return this._get_bought();
			}
		}
		
		
		protected bool _get_bought() {
			return this._bought;
		}
		
		
		protected string _get_defId() {
			return this._defId;
		}
		
		
		protected double? _get_endTime() {
			return this._endTime;
		}
		
		
		protected int _get_eventCount() {
			return this._eventCount;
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
			// hasNext is true when segments remain below the named field. No field here has
			// children, so that case throws in every branch.
			string key = path.Pop();
			bool hasNext = path.Count > 0;
			switch (key) {
				case "bought":
				{
					if ( ! (hasNext) ) {
						// toBool converts the dynamic value, and the event receives the stored
						// result rather than the raw input.
						this._bought = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> boughtChanged = this.boughtChanged;
						if (( boughtChanged != null )) {
							boughtChanged(this._bought);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: bought");
					}
					
					break;
				}
				
				
				case "defId":
				{
					if ( ! (hasNext) ) {
						this._defId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> defIdChanged = this.defIdChanged;
						if (( defIdChanged != null )) {
							defIdChanged(this._defId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					
					break;
				}
				
				
				case "endTime":
				{
					if ( ! (hasNext) ) {
						// A null change clears endTime, and endTimeChanged then receives null, so
						// handlers must accept a double? without a value.
						this._endTime = ( value == null ) ? default(double?) : new double?(global::haxe.lang.Runtime.toDouble(value));
						global::System.Action<double?> endTimeChanged = this.endTimeChanged;
						if (( endTimeChanged != null )) {
							endTimeChanged(this._endTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
					
					break;
				}
				
				
				case "eventCount":
				{
					if ( ! (hasNext) ) {
						// Replays convert the value with Runtime.toInt, whereas the constructor
						// casts the double returned by getField_f.
						this._eventCount = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> eventCountChanged = this.eventCountChanged;
						if (( eventCountChanged != null )) {
							eventCountChanged(this._eventCount);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: eventCount");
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
					// Restoring the key means a false result leaves the path exactly as the caller
					// passed it.
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected bool _bought;
		
		protected string _defId;
		
		protected double? _endTime;
		
		protected int _eventCount;
		
		protected bool _hasTriggered;
		
	}
}
