/*
 * Builds a read-only product record from a dynamic object by reading named fields through the Haxe
 * runtime in the constructor. Only id, title and type are read without first checking for them.
 * Every other key is tested with Reflect.hasField and left null when absent, which is why the
 * numbers and flags use Nullable types. The two map-shaped keys, price and regionsAmount, are
 * copied into new string-to-int dictionaries. Outside the constructor the class never writes its
 * fields: each public property forwards to a protected getter that returns the stored value as is.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class ProductValue {
		
		/// <summary>
		/// Nothing here checks value for null before its keys are read. Each optional key follows
		/// one pattern: test for presence, then read and convert. An absent key therefore leaves
		/// its field at null rather than at 0, false or an empty string.
		/// </summary>
		public ProductValue(object value) {
			#line default
			if (global::haxe.root.Reflect.hasField(value, "amount")) {
				
				#line 70 "src/evtedor/slapi/defTypes/ProductValue.hx"
				// Runtime.toInt converts the dynamic value, and the result is wrapped into the
				// Nullable field. A present amount of 0 stays distinct from a missing amount,
				// which is null.
				this._amount = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true))) );
				
			}
			
			#line 71 "src/evtedor/slapi/defTypes/ProductValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "description")) {
				
				#line 72 "src/evtedor/slapi/defTypes/ProductValue.hx"
				this._description = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "description", 1595738364, true));
				
			}
			
			#line 73 "src/evtedor/slapi/defTypes/ProductValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "hasRibbon")) {
				
				#line 74 "src/evtedor/slapi/defTypes/ProductValue.hx"
				// The Runtime.toBool result is stored as Nullable<bool>, so hasRibbon ends up
				// true, false, or null when the key is missing.
				this._hasRibbon = ((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "hasRibbon", 196896016, true))) );
				
			}
			
			#line 75 "src/evtedor/slapi/defTypes/ProductValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "icon")) {
				
				#line 76 "src/evtedor/slapi/defTypes/ProductValue.hx"
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
				
			}
			
			#line 77 "src/evtedor/slapi/defTypes/ProductValue.hx"
			// Unlike the fields around it, id is read with no hasField guard, so the input is
			// expected to carry it.
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			
			#line 78 "src/evtedor/slapi/defTypes/ProductValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "oldPrice")) {
				
				#line 79 "src/evtedor/slapi/defTypes/ProductValue.hx"
				// oldPrice uses the same guarded int conversion as amount and stays null when
				// absent.
				this._oldPrice = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "oldPrice", 794191970, true))) );
				
			}
			
			#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "price")) {
				
				{
					{
						#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
						#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
						// The price entry is itself an object whose field names become dictionary
						// keys, with each value passed through Runtime.toInt. For input { a: 10,
						// b: 25 } the loop runs twice and yields a→10 and b→25. An object with no
						// fields yields an empty dictionary, not null.
						object value1 = global::haxe.lang.Runtime.getField(value, "price", 1217089161, true);
						System.Collections.Generic.Dictionary<string, int> @object = new System.Collections.Generic.Dictionary<string, int>();
						int _g = 0;
						// Reflect.fields lists the names present on the nested object, and the
						// loop walks that list by index.
						global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(value1);
						while (( _g < _g1.length )) {
							
							#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
							string v = global::haxe.lang.Runtime.toString(_g1.__get(_g));
							
							#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
							// The counter moves on after the name is read and before Add, so v
							// already holds the current name.
							_g = ( _g + 1 );
							
							#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
							// Dictionary.Add throws ArgumentException if the key is already
							// present.
							@object.Add(v, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(value1, v)));
							
						}
						
						#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
						// The new dictionary is stored rather than the input object, and its int
						// values are plain copies, so later changes to the input do not reach this
						// record.
						this._price = @object;
						
					}
					
				}
				
			}
			
			#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "regionsAmount")) {
				
				{
					{
						#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
						#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
						// regionsAmount is converted the same way as price: each field of the
						// nested object becomes a key, and its value goes through Runtime.toInt.
						object value2 = global::haxe.lang.Runtime.getField(value, "regionsAmount", 2052842551, true);
						System.Collections.Generic.Dictionary<string, int> object1 = new System.Collections.Generic.Dictionary<string, int>();
						int _g2 = 0;
						global::haxe.root.Array _g11 = global::haxe.root.Reflect.fields(value2);
						while (( _g2 < _g11.length )) {
							
							#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
							string v1 = global::haxe.lang.Runtime.toString(_g11.__get(_g2));
							
							#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
							_g2 = ( _g2 + 1 );
							
							#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
							object1.Add(v1, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(value2, v1)));
							
						}
						
						#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
						this._regionsAmount = object1;
						
					}
					
				}
				
			}
			
			#line 82 "src/evtedor/slapi/defTypes/ProductValue.hx"
			// ribbonText is read as a string only when present and is stored separately from the
			// hasRibbon flag.
			if (global::haxe.root.Reflect.hasField(value, "ribbonText")) {
				
				#line 83 "src/evtedor/slapi/defTypes/ProductValue.hx"
				this._ribbonText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "ribbonText", 1714974179, true));
				
			}
			
			#line 84 "src/evtedor/slapi/defTypes/ProductValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "sale")) {
				
				#line 85 "src/evtedor/slapi/defTypes/ProductValue.hx"
				this._sale = ((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "sale", 1280148103, true))) );
				
			}
			
			#line 86 "src/evtedor/slapi/defTypes/ProductValue.hx"
			// title and type, like id, are read without a hasField guard.
			this._title = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "title", 272307608, true));
			
			#line 87 "src/evtedor/slapi/defTypes/ProductValue.hx"
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			
			#line 88 "src/evtedor/slapi/defTypes/ProductValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "usdPrice")) {
				
				#line 89 "src/evtedor/slapi/defTypes/ProductValue.hx"
				// usdPrice is kept as a string and is not converted to a number, unlike amount and
				// oldPrice.
				this._usdPrice = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "usdPrice", 698045539, true));
				
			}
		}
		
		
		/// <summary>
		/// Each public property is get-only and forwards to its protected _get_ method, so outside
		/// code can read the values but cannot assign them.
		/// </summary>
		public string usdPrice {
			get {
				return this._get_usdPrice();
			}
		}
		
		
		public string type {
			get {
				return this._get_type();
			}
		}
		
		
		public string title {
			get {
				return this._get_title();
			}
		}
		
		
		public global::System.Nullable<bool> sale {
			get {
				return this._get_sale();
			}
		}
		
		
		public string ribbonText {
			get {
				return this._get_ribbonText();
			}
		}
		
		
		public System.Collections.Generic.Dictionary<string, int> regionsAmount {
			get {
				return this._get_regionsAmount();
			}
		}
		
		
		/// <summary>
		/// Returns the dictionary instance the record holds, so a caller that edits it changes this
		/// record's state.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> price {
			get {
				return this._get_price();
			}
		}
		
		
		public global::System.Nullable<int> oldPrice {
			get {
				return this._get_oldPrice();
			}
		}
		
		
		public string id {
			get {
				return this._get_id();
			}
		}
		
		
		public string icon {
			get {
				return this._get_icon();
			}
		}
		
		
		public global::System.Nullable<bool> hasRibbon {
			get {
				return this._get_hasRibbon();
			}
		}
		
		
		public string description {
			get {
				return this._get_description();
			}
		}
		
		
		public global::System.Nullable<int> amount {
			get {
				return this._get_amount();
			}
		}
		
		/// <summary>
		/// Backing fields for the properties. The Nullable and reference-typed ones hold null
		/// whenever the constructor found their key missing.
		/// </summary>
		protected global::System.Nullable<int> _amount;
		
		protected string _description;
		
		protected global::System.Nullable<bool> _hasRibbon;
		
		protected string _icon;
		
		protected string _id;
		
		protected global::System.Nullable<int> _oldPrice;
		
		protected System.Collections.Generic.Dictionary<string, int> _price;
		
		protected System.Collections.Generic.Dictionary<string, int> _regionsAmount;
		
		protected string _ribbonText;
		
		protected global::System.Nullable<bool> _sale;
		
		protected string _title;
		
		protected string _type;
		
		protected string _usdPrice;
		
		
		#line 69 "src/evtedor/slapi/defTypes/ProductValue.hx"
		/// <summary>
		/// The getters are plain, non-virtual methods that return the backing field. A subclass can
		/// reach the values either through these getters or through the protected fields directly.
		/// </summary>
		protected global::System.Nullable<int> _get_amount() {
			#line 69 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._amount;
			
		}
		
		
		#line 71 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected string _get_description() {
			#line 71 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._description;
			
		}
		
		
		#line 73 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected global::System.Nullable<bool> _get_hasRibbon() {
			#line 73 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._hasRibbon;
			
		}
		
		
		#line 75 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected string _get_icon() {
			#line 75 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._icon;
			
		}
		
		
		#line 77 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected string _get_id() {
			#line 77 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._id;
			
		}
		
		
		#line 78 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected global::System.Nullable<int> _get_oldPrice() {
			#line 78 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._oldPrice;
			
		}
		
		
		#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected System.Collections.Generic.Dictionary<string, int> _get_price() {
			#line 80 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._price;
			
		}
		
		
		#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected System.Collections.Generic.Dictionary<string, int> _get_regionsAmount() {
			#line 81 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._regionsAmount;
			
		}
		
		
		#line 83 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected string _get_ribbonText() {
			#line 83 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._ribbonText;
			
		}
		
		
		#line 85 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected global::System.Nullable<bool> _get_sale() {
			#line 85 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._sale;
			
		}
		
		
		#line 86 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected string _get_title() {
			#line 86 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._title;
			
		}
		
		
		#line 87 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected string _get_type() {
			#line 87 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._type;
			
		}
		
		
		#line 89 "src/evtedor/slapi/defTypes/ProductValue.hx"
		protected string _get_usdPrice() {
			#line 89 "src/evtedor/slapi/defTypes/ProductValue.hx"
			return this._usdPrice;
			
		}
		
	}
}
