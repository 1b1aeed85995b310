/*
 * Builds one upgrade-level record for a weapon from a dynamic object. Four nested objects are
 * copied into new dictionaries: buyPrice and instantDeliveryPrice with int values, parameters with
 * double values, and optionalParameters with string values. level comes from getField_f and is
 * cast to int, while name, type and weaponId are read as strings. Only deliveryTime is guarded by
 * Reflect.hasField. The properties return the stored values through protected getters.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class WeaponUpgrade {
		
		public WeaponUpgrade(object value) {
			#line 108 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			#line 108 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// buyPrice is required. Its field names become keys and each value goes through
			// Runtime.toInt, so { a: 50 } yields a→50, and an object with no fields yields an
			// empty dictionary.
			object value1 = global::haxe.lang.Runtime.getField(value, "buyPrice", 596008291, true);
			System.Collections.Generic.Dictionary<string, int> @object = new System.Collections.Generic.Dictionary<string, int>();
			int _g = 0;
			global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(value1);
			while (( _g < _g1.length )) {
				
				#line 108 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				string v = global::haxe.lang.Runtime.toString(_g1.__get(_g));
				
				#line 108 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				// The counter advances after the name is read, so v still names the entry being
				// added.
				_g = ( _g + 1 );
				
				#line 108 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				// Add throws ArgumentException if a key repeats.
				@object.Add(v, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(value1, v)));
				
			}
			
			#line 108 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			this._buyPrice = @object;
			
			#line 111 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// deliveryTime is the only optional key; without it, _deliveryTime stays null.
			if (global::haxe.root.Reflect.hasField(value, "deliveryTime")) {
				
				#line 113 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				this._deliveryTime = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "deliveryTime", 1747944993, true))) );
				
			}
			
			#line 115 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			#line 115 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// instantDeliveryPrice repeats the buyPrice conversion into a separate dictionary.
			object value2 = global::haxe.lang.Runtime.getField(value, "instantDeliveryPrice", 970548820, true);
			System.Collections.Generic.Dictionary<string, int> object1 = new System.Collections.Generic.Dictionary<string, int>();
			int _g2 = 0;
			global::haxe.root.Array _g11 = global::haxe.root.Reflect.fields(value2);
			while (( _g2 < _g11.length )) {
				
				#line 115 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				string v1 = global::haxe.lang.Runtime.toString(_g11.__get(_g2));
				
				#line 115 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				_g2 = ( _g2 + 1 );
				
				#line 115 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				object1.Add(v1, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(value2, v1)));
				
			}
			
			#line 115 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			this._instantDeliveryPrice = object1;
			
			#line 116 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// getField_f returns a double and the C# cast truncates toward zero, so 3.0 gives
			// level 3 and 2.9 gives 2.
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
			
			#line 118 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// name is required here, whereas WeaponDef reads its name only when present.
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			
			#line 120 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			#line 120 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// Despite its name, the optionalParameters key is read without a hasField check. Its
			// values are converted with Runtime.toString rather than to numbers.
			object value3 = global::haxe.lang.Runtime.getField(value, "optionalParameters", 309475946, true);
			System.Collections.Generic.Dictionary<string, string> object2 = new System.Collections.Generic.Dictionary<string, string>();
			int _g3 = 0;
			global::haxe.root.Array _g12 = global::haxe.root.Reflect.fields(value3);
			while (( _g3 < _g12.length )) {
				
				#line 120 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				string v2 = global::haxe.lang.Runtime.toString(_g12.__get(_g3));
				
				#line 120 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				_g3 = ( _g3 + 1 );
				
				#line 120 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				object2.Add(v2, global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(value3, v2)));
				
			}
			
			#line 120 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			this._optionalParameters = object2;
			
			#line 122 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			#line 122 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// parameters is converted to doubles exactly as in WeaponDef.
			object value4 = global::haxe.lang.Runtime.getField(value, "parameters", 1367260842, true);
			System.Collections.Generic.Dictionary<string, double> object3 = new System.Collections.Generic.Dictionary<string, double>();
			int _g4 = 0;
			global::haxe.root.Array _g13 = global::haxe.root.Reflect.fields(value4);
			while (( _g4 < _g13.length )) {
				
				#line 122 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				string v3 = global::haxe.lang.Runtime.toString(_g13.__get(_g4));
				
				#line 122 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				_g4 = ( _g4 + 1 );
				
				#line 122 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				object3.Add(v3, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.@field(value4, v3)));
				
			}
			
			#line 122 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			this._parameters = object3;
			
			#line 124 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// type is a required string converted with Runtime.toString.
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			
			#line 125 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// weaponId is read last, as a required string.
			this._weaponId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "weaponId", 228345303, true));
		}
		
		
		public string weaponId {
			get {
				return this._get_weaponId();
			}
		}
		
		
		public string type {
			get {
				return this._get_type();
			}
		}
		
		
		public System.Collections.Generic.Dictionary<string, double> parameters {
			get {
				return this._get_parameters();
			}
		}
		
		
		public System.Collections.Generic.Dictionary<string, string> optionalParameters {
			get {
				return this._get_optionalParameters();
			}
		}
		
		
		public string name {
			get {
				return this._get_name();
			}
		}
		
		
		public int level {
			get {
				return this._get_level();
			}
		}
		
		
		/// <summary>
		/// Returns the stored dictionary instance rather than a copy.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> instantDeliveryPrice {
			get {
				return this._get_instantDeliveryPrice();
			}
		}
		
		
		public global::System.Nullable<int> deliveryTime {
			get {
				return this._get_deliveryTime();
			}
		}
		
		
		public System.Collections.Generic.Dictionary<string, int> buyPrice {
			get {
				return this._get_buyPrice();
			}
		}
		
		/// <summary>
		/// Backing fields, each set once by the constructor. Only _deliveryTime can be left unset,
		/// as null.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, int> _buyPrice;
		
		protected global::System.Nullable<int> _deliveryTime;
		
		protected System.Collections.Generic.Dictionary<string, int> _instantDeliveryPrice;
		
		protected int _level;
		
		protected string _name;
		
		protected System.Collections.Generic.Dictionary<string, string> _optionalParameters;
		
		protected System.Collections.Generic.Dictionary<string, double> _parameters;
		
		protected string _type;
		
		protected string _weaponId;
		
		
		#line 106 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		/// <summary>
		/// The getters return the backing fields directly, so the dictionaries handed out are the
		/// ones this record keeps.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, int> _get_buyPrice() {
			#line 106 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._buyPrice;
			
		}
		
		
		#line 110 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected global::System.Nullable<int> _get_deliveryTime() {
			#line 110 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._deliveryTime;
			
		}
		
		
		#line 114 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected System.Collections.Generic.Dictionary<string, int> _get_instantDeliveryPrice() {
			#line 114 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._instantDeliveryPrice;
			
		}
		
		
		#line 116 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected int _get_level() {
			#line 116 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._level;
			
		}
		
		
		#line 117 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected string _get_name() {
			#line 117 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._name;
			
		}
		
		
		#line 119 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected System.Collections.Generic.Dictionary<string, string> _get_optionalParameters() {
			#line 119 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._optionalParameters;
			
		}
		
		
		#line 121 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected System.Collections.Generic.Dictionary<string, double> _get_parameters() {
			#line 121 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._parameters;
			
		}
		
		
		#line 123 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected string _get_type() {
			#line 123 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._type;
			
		}
		
		
		#line 124 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected string _get_weaponId() {
			#line 124 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._weaponId;
			
		}
		
	}
}
