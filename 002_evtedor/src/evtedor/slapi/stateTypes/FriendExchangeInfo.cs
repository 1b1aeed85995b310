/*
 * Holds one friend entry built from a dynamic object and keeps it up to date by replaying changes.
 * Dispatch writes the named field and then raises that field's event with the new value. The three
 * send fields are optional and start as null, while userId is read unconditionally.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// What the player last sent to one friend, and when (ms).
	/// </summary>
	public class FriendExchangeInfo : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// An entry with only userId yields null for both times and for sentGiftId, which tells
		/// "nothing sent" apart from a send at time 0.
		/// </summary>
		public FriendExchangeInfo(object value) {
			if (global::haxe.root.Reflect.hasField(value, "lastSentGiftTime")) {
				this._lastSentGiftTime = new double?(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastSentGiftTime", 519409931, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastSentWishTime")) {
				this._lastSentWishTime = new double?(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastSentWishTime", 2079419842, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "sentGiftId")) {
				this._sentGiftId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "sentGiftId", 575057763, true));
			}
			
			this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
		}
		
		
		/// <summary>
		/// Each event fires after its field is assigned, so a handler that reads the property sees
		/// the new value.
		/// </summary>
		public event global::System.Action<string> userIdChanged;
		
		public event global::System.Action<string> sentGiftIdChanged;
		
		public event global::System.Action<double?> lastSentWishTimeChanged;
		
		public event global::System.Action<double?> lastSentGiftTimeChanged;
		
		
		public string userId {
			get {
				return this._get_userId();
			}
		}
		
		
		public string sentGiftId {
			get {
				return this._get_sentGiftId();
			}
		}
		
		
		public double? lastSentWishTime {
			get {
				return this._get_lastSentWishTime();
			}
		}
		
		
		public double? lastSentGiftTime {
			get {
				return this._get_lastSentGiftTime();
			}
		}
		
		
		protected double? _get_lastSentGiftTime() {
			return this._lastSentGiftTime;
		}
		
		
		protected double? _get_lastSentWishTime() {
			return this._lastSentWishTime;
		}
		
		
		protected string _get_sentGiftId() {
			return this._sentGiftId;
		}
		
		
		protected string _get_userId() {
			return this._userId;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Pop takes the field name; for a path of just "userId", the stack is then empty and
			// the change is a leaf. An empty stack on entry makes Pop throw
			// InvalidOperationException.
			string key = path.Pop();
			// Every field here is a scalar, so a known field name with segments still left makes
			// its case throw rather than go deeper.
			bool hasNext = path.Count > 0;
			switch (key) {
				case "lastSentGiftTime":
				{
					if ( ! (hasNext) ) {
						// A null value clears the time back to no value instead of turning it into
						// 0.
						this._lastSentGiftTime = ( value == null ) ? default(double?) : new double?(global::haxe.lang.Runtime.toDouble(value));
						// The handler is copied to a local before the null check, so a handler
						// removed between the check and the call cannot cause a
						// NullReferenceException.
						global::System.Action<double?> lastSentGiftTimeChanged = this.lastSentGiftTimeChanged;
						if (( lastSentGiftTimeChanged != null )) {
							lastSentGiftTimeChanged(this._lastSentGiftTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastSentGiftTime");
					}
					
					break;
				}
				
				
				case "lastSentWishTime":
				{
					if ( ! (hasNext) ) {
						this._lastSentWishTime = ( value == null ) ? default(double?) : new double?(global::haxe.lang.Runtime.toDouble(value));
						global::System.Action<double?> lastSentWishTimeChanged = this.lastSentWishTimeChanged;
						if (( lastSentWishTimeChanged != null )) {
							lastSentWishTimeChanged(this._lastSentWishTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastSentWishTime");
					}
					
					break;
				}
				
				
				case "sentGiftId":
				{
					if ( ! (hasNext) ) {
						// A null value keeps the field null rather than passing it to toString.
						this._sentGiftId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> sentGiftIdChanged = this.sentGiftIdChanged;
						if (( sentGiftIdChanged != null )) {
							sentGiftIdChanged(this._sentGiftId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: sentGiftId");
					}
					
					break;
				}
				
				
				case "userId":
				{
					if ( ! (hasNext) ) {
						// The constructor reads userId without a presence check, yet a replayed
						// null still sets it to null here.
						this._userId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> userIdChanged = this.userIdChanged;
						if (( userIdChanged != null )) {
							userIdChanged(this._userId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: userId");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			// True only for the four known names, and only after the assignment and its event have
			// run.
			return true;
		}
		
		
		protected double? _lastSentGiftTime;
		
		protected double? _lastSentWishTime;
		
		protected string _sentGiftId;
		
		protected string _userId;
		
	}
}
