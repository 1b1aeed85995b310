/*
 * Keeps a client-side copy of one offer definition and applies incremental changes to it. The
 * constructor reads each field from a dynamic Haxe object, skipping commonIcon, inboxIcon and
 * ribbonText when they are absent; price and profit become DispatchingDictionary instances built
 * with two delegates each. Dispatch takes a stack of field names. When the path ends at a field,
 * it replaces that field and raises its change event. Deeper paths are forwarded into price or
 * profit, and any other deeper path throws. Within this class, Dispatch is the only code that
 * changes state after construction.
 */
using System;

#pragma warning disable 109, 1591

namespace evtedor.slapi.commonTypes {
	/// <summary>
	/// Implements IDispatcher through Dispatch below; a false return means the top key was not one
	/// of this offer's fields, and the path is left as it was.
	/// </summary>
	public class DefData_OfferDef : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Only commonIcon, inboxIcon and ribbonText are guarded with hasField and stay null when
		/// absent; every other field is fetched whether or not the source object has it.
		/// </summary>
		public DefData_OfferDef(object value) {
			unchecked {
				if (global::haxe.root.Reflect.hasField(value, "commonIcon")) {
					this._commonIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "commonIcon", 1255406148, true));
				}
				// conditions and products must be Haxe arrays: the cast throws
				// InvalidCastException for other types, and toStringArray throws on a null array.
				this._conditions = toStringArray(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "conditions", 825785976, true)) ));
				this._description = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "description", 1595738364, true));
				// getField_f yields a double, and the int cast truncates toward zero, so 3.7
				// becomes 3 and -3.7 becomes -3; weight below is read the same way.
				this._duration = ((int) (global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true)) );
				this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
				this._hudIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "hudIcon", 1897368528, true));
				if (global::haxe.root.Reflect.hasField(value, "inboxIcon")) {
					this._inboxIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "inboxIcon", 774327775, true));
				}
				this._isVideoOffer = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isVideoOffer", 1528908715, true));
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
				this._notIgnorable = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "notIgnorable", 276786042, true));
				// price receives a Func<string,string> for keys, a Func<object,int> for values and
				// the raw field object; profit below is built the same way with its own delegate
				// pair.
				this._price = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.commonTypes.DefData_OfferDef_new_521__Fun_2().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.commonTypes.DefData_OfferDef_new_521__Fun_1().Delegate) ), global::haxe.lang.Runtime.getField(value, "price", 1217089161, true));
				this._products = toStringArray(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "products", 1307662948, true)) ));
				this._profit = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.commonTypes.DefData_OfferDef_new_521__Fun_0().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.commonTypes.DefData_OfferDef_new_521__Fun().Delegate) ), global::haxe.lang.Runtime.getField(value, "profit", 894630852, true));
				this._repeatable = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "repeatable", 468930165, true));
				if (global::haxe.root.Reflect.hasField(value, "ribbonText")) {
					this._ribbonText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "ribbonText", 1714974179, true));
				}
				this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
				this._weight = ((int) (global::haxe.lang.Runtime.getField_f(value, "weight", 27685240, true)) );
			}
		}
		
		
		/// <summary>
		/// Each change event fires only from Dispatch, after its backing field already holds the
		/// new value, and receives that value; the constructor raises none, and nested price or
		/// profit changes raise neither priceChanged nor profitChanged.
		/// </summary>
		public event global::System.Action<int> weightChanged;
		
		public event global::System.Action<string> typeChanged;
		
		public event global::System.Action<double> startTimeChanged;
		
		public event global::System.Action<string> ribbonTextChanged;
		
		public event global::System.Action<bool> repeatableChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> profitChanged;
		
		public event global::System.Action<string[]> productsChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> priceChanged;
		
		public event global::System.Action<bool> notIgnorableChanged;
		
		public event global::System.Action<string> nameChanged;
		
		public event global::System.Action<bool> isVideoOfferChanged;
		
		public event global::System.Action<string> inboxIconChanged;
		
		public event global::System.Action<string> hudIconChanged;
		
		public event global::System.Action<double> endTimeChanged;
		
		public event global::System.Action<int> durationChanged;
		
		public event global::System.Action<string> descriptionChanged;
		
		public event global::System.Action<string[]> conditionsChanged;
		
		public event global::System.Action<string> commonIconChanged;
		
		/// <summary>
		/// These getters go through the protected _get_ methods and return the stored field itself,
		/// so the arrays and dictionaries handed out are the live instances that Dispatch later
		/// replaces or updates.
		/// </summary>
		public int weight {
			get {
				return this._get_weight();
			}
			
		}
		
		
		public string type {
			get {
				return this._get_type();
			}
			
		}
		
		
		public double startTime {
			get {
				return this._get_startTime();
			}
			
		}
		
		
		public string ribbonText {
			get {
				return this._get_ribbonText();
			}
			
		}
		
		
		public bool repeatable {
			get {
				return this._get_repeatable();
			}
			
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> profit {
			get {
				return this._get_profit();
			}
			
		}
		
		
		public string[] products {
			get {
				return this._get_products();
			}
			
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> price {
			get {
				return this._get_price();
			}
			
		}
		
		
		public bool notIgnorable {
			get {
				return this._get_notIgnorable();
			}
			
		}
		
		
		public string name {
			get {
				return this._get_name();
			}
			
		}
		
		
		public bool isVideoOffer {
			get {
				return this._get_isVideoOffer();
			}
			
		}
		
		
		public string inboxIcon {
			get {
				return this._get_inboxIcon();
			}
			
		}
		
		
		public string hudIcon {
			get {
				return this._get_hudIcon();
			}
			
		}
		
		
		public double endTime {
			get {
				return this._get_endTime();
			}
			
		}
		
		
		public int duration {
			get {
				return this._get_duration();
			}
			
		}
		
		
		public string description {
			get {
				return this._get_description();
			}
			
		}
		
		
		public string[] conditions {
			get {
				return this._get_conditions();
			}
			
		}
		
		
		public string commonIcon {
			get {
				return this._get_commonIcon();
			}
			
		}
		
		
		/// <summary>
		/// Plain field reads with no copying or null substitution; an optional field that was
		/// absent at construction reads as null.
		/// </summary>
		protected string _get_commonIcon() {
			return this._commonIcon;
		}
		
		
		protected string[] _get_conditions() {
			return this._conditions;
		}
		
		
		protected string _get_description() {
			return this._description;
		}
		
		
		protected int _get_duration() {
			return this._duration;
		}
		
		
		protected double _get_endTime() {
			return this._endTime;
		}
		
		
		protected string _get_hudIcon() {
			return this._hudIcon;
		}
		
		
		protected string _get_inboxIcon() {
			return this._inboxIcon;
		}
		
		
		protected bool _get_isVideoOffer() {
			return this._isVideoOffer;
		}
		
		
		protected string _get_name() {
			return this._name;
		}
		
		
		protected bool _get_notIgnorable() {
			return this._notIgnorable;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_price() {
			return this._price;
		}
		
		
		protected string[] _get_products() {
			return this._products;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_profit() {
			return this._profit;
		}
		
		
		protected bool _get_repeatable() {
			return this._repeatable;
		}
		
		
		protected string _get_ribbonText() {
			return this._ribbonText;
		}
		
		
		protected double _get_startTime() {
			return this._startTime;
		}
		
		
		protected string _get_type() {
			return this._type;
		}
		
		
		protected int _get_weight() {
			return this._weight;
		}
		
		
		/// <summary>
		/// Pops the top key of path and handles it as a field name; path must be non-empty, since
		/// Stack.Pop throws InvalidOperationException on an empty stack. For a stack whose top is
		/// price with one key beneath it, price is popped, hasNext is true, and the remaining key
		/// goes to the price dictionary's Dispatch.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// Measured after the pop, so hasNext is true only when at least one deeper segment
			// remains.
			bool hasNext = path.Count > 0;
			switch (key) {
				case "commonIcon":
				{
					if ( ! (hasNext) ) {
						// commonIcon, inboxIcon and ribbonText accept null and store null; the
						// other string fields pass value straight to Runtime.toString.
						this._commonIcon = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						// The handler is copied to a local before the null check, so a handler
						// removed between the check and the call cannot cause a null invocation.
						global::System.Action<string> commonIconChanged = this.commonIconChanged;
						if (( commonIconChanged != null )) {
							commonIconChanged(this._commonIcon);
						}
						
					}
					else {
						// Scalar fields have no sub-parts, so a longer path throws here, and the
						// key has already been removed from path.
						throw new global::System.Exception("Invalid change dispatch: commonIcon");
					}
					
					break;
				}
				
				
				case "conditions":
				{
					if ( ! (hasNext) ) {
						// Builds a fresh array on each update instead of changing the old one, so
						// a caller holding the previous conditions array keeps the old contents.
						string[] conditions = toStringArray(((global::haxe.root.Array) (value) ));
						this._conditions = ((string[]) (conditions) );
						global::System.Action<string[]> conditionsChanged = this.conditionsChanged;
						if (( conditionsChanged != null )) {
							conditionsChanged(this._conditions);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: conditions");
					}
					
					break;
				}
				
				
				case "description":
				{
					if ( ! (hasNext) ) {
						this._description = global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> descriptionChanged = this.descriptionChanged;
						if (( descriptionChanged != null )) {
							descriptionChanged(this._description);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: description");
					}
					
					break;
				}
				
				
				case "duration":
				{
					if ( ! (hasNext) ) {
						// Dispatch converts with Runtime.toInt, while the constructor casts the
						// double returned by getField_f.
						this._duration = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> durationChanged = this.durationChanged;
						if (( durationChanged != null )) {
							durationChanged(this._duration);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: duration");
					}
					
					break;
				}
				
				
				case "endTime":
				{
					if ( ! (hasNext) ) {
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
						global::System.Action<double> endTimeChanged = this.endTimeChanged;
						if (( endTimeChanged != null )) {
							endTimeChanged(this._endTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
					
					break;
				}
				
				
				case "hudIcon":
				{
					if ( ! (hasNext) ) {
						this._hudIcon = global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> hudIconChanged = this.hudIconChanged;
						if (( hudIconChanged != null )) {
							hudIconChanged(this._hudIcon);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: hudIcon");
					}
					
					break;
				}
				
				
				case "inboxIcon":
				{
					if ( ! (hasNext) ) {
						this._inboxIcon = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> inboxIconChanged = this.inboxIconChanged;
						if (( inboxIconChanged != null )) {
							inboxIconChanged(this._inboxIcon);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: inboxIcon");
					}
					
					break;
				}
				
				
				case "isVideoOffer":
				{
					if ( ! (hasNext) ) {
						this._isVideoOffer = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> isVideoOfferChanged = this.isVideoOfferChanged;
						if (( isVideoOfferChanged != null )) {
							isVideoOfferChanged(this._isVideoOffer);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isVideoOffer");
					}
					
					break;
				}
				
				
				case "name":
				{
					if ( ! (hasNext) ) {
						this._name = global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> nameChanged = this.nameChanged;
						if (( nameChanged != null )) {
							nameChanged(this._name);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: name");
					}
					
					break;
				}
				
				
				case "notIgnorable":
				{
					if ( ! (hasNext) ) {
						this._notIgnorable = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> notIgnorableChanged = this.notIgnorableChanged;
						if (( notIgnorableChanged != null )) {
							notIgnorableChanged(this._notIgnorable);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: notIgnorable");
					}
					
					break;
				}
				
				
				case "price":
				{
					if ( ! (hasNext) ) {
						// A whole-price update replaces the dictionary with a new instance, so
						// references taken earlier from price no longer see later nested changes.
						this._price = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.commonTypes.DefData_OfferDef_Dispatch_521__Fun_2().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.commonTypes.DefData_OfferDef_Dispatch_521__Fun_1().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> priceChanged = this.priceChanged;
						if (( priceChanged != null )) {
							priceChanged(this._price);
						}
						
					}
					else {
						// The remaining path goes to the current dictionary's Dispatch; its return
						// value is not used, this method still returns true, and priceChanged is
						// not raised.
						this.price.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "products":
				{
					if ( ! (hasNext) ) {
						string[] products = toStringArray(((global::haxe.root.Array) (value) ));
						this._products = ((string[]) (products) );
						global::System.Action<string[]> productsChanged = this.productsChanged;
						if (( productsChanged != null )) {
							productsChanged(this._products);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: products");
					}
					
					break;
				}
				
				
				case "profit":
				{
					if ( ! (hasNext) ) {
						this._profit = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.commonTypes.DefData_OfferDef_Dispatch_521__Fun_0().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.commonTypes.DefData_OfferDef_Dispatch_521__Fun().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> profitChanged = this.profitChanged;
						if (( profitChanged != null )) {
							profitChanged(this._profit);
						}
						
					}
					else {
						// Same forwarding as for price: the profit dictionary is updated in place
						// without raising profitChanged.
						this.profit.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "repeatable":
				{
					if ( ! (hasNext) ) {
						this._repeatable = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> repeatableChanged = this.repeatableChanged;
						if (( repeatableChanged != null )) {
							repeatableChanged(this._repeatable);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: repeatable");
					}
					
					break;
				}
				
				
				case "ribbonText":
				{
					if ( ! (hasNext) ) {
						this._ribbonText = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> ribbonTextChanged = this.ribbonTextChanged;
						if (( ribbonTextChanged != null )) {
							ribbonTextChanged(this._ribbonText);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: ribbonText");
					}
					
					break;
				}
				
				
				case "startTime":
				{
					if ( ! (hasNext) ) {
						this._startTime = global::haxe.lang.Runtime.toDouble(value);
						global::System.Action<double> startTimeChanged = this.startTimeChanged;
						if (( startTimeChanged != null )) {
							startTimeChanged(this._startTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
					
					break;
				}
				
				
				case "type":
				{
					if ( ! (hasNext) ) {
						this._type = global::haxe.lang.Runtime.toString(value);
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
				
				
				case "weight":
				{
					if ( ! (hasNext) ) {
						this._weight = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> weightChanged = this.weightChanged;
						if (( weightChanged != null )) {
							weightChanged(this._weight);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: weight");
					}
					
					break;
				}
				
				
				default:
				{
					// Pushing the popped key back restores path to the state it had on entry
					// before returning false.
					path.Push(key);
					return false;
				}
				
			}
			
			// Reached after any handled key, including paths forwarded into price or profit.
			return true;
		}
		
		
		/// <summary>
		/// Copies each element through Runtime.toString into a new array of the same length; an
		/// empty Haxe array gives an empty string array, and a null array throws
		/// NullReferenceException at array.length.
		/// </summary>
		private static string[] toStringArray(global::haxe.root.Array array) {
			string[] result = new string[array.length];
			for (int i = 0; i < result.Length; i++) {
				result[i] = global::haxe.lang.Runtime.toString(array.__get(i));
			}
			
			return result;
		}
		
		
		
		/// <summary>
		/// _commonIcon, _inboxIcon and _ribbonText stay null until Dispatch sets them when the
		/// source object lacked them.
		/// </summary>
		protected string _commonIcon;
		
		protected string[] _conditions;
		
		protected string _description;
		
		protected int _duration;
		
		protected double _endTime;
		
		protected string _hudIcon;
		
		protected string _inboxIcon;
		
		protected bool _isVideoOffer;
		
		protected string _name;
		
		protected bool _notIgnorable;
		
		/// <summary>
		/// _price and _profit are replaced by a new instance on a top-level update and changed in
		/// place on a nested one.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _price;
		
		protected string[] _products;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _profit;
		
		protected bool _repeatable;
		
		protected string _ribbonText;
		
		protected double _startTime;
		
		protected string _type;
		
		protected int _weight;
		
		
	}
}


#pragma warning restore 109, 1591
