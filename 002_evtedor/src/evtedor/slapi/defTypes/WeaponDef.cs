/*
 * Builds a weapon record from a dynamic object. Most keys are read unconditionally: strings
 * through Runtime.toString, flags into plain bools through Runtime.toBool, and two nested objects
 * copied into new dictionaries. Of those, parameters gets double values and shopPrice gets int
 * values. Four keys, deliveryTime, icon, isUnique and name, are first checked with
 * Reflect.hasField and left null when missing. The properties are get-only and return the stored
 * values through protected getters, dictionaries included, without copying.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class WeaponDef {
		
		/// <summary>
		/// No null check is made on value before its keys are read. Keys are processed in
		/// alphabetical order, and an exception at any step stops construction.
		/// </summary>
		public WeaponDef(object value) {
			#line default
			{
				{
					#line 59 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 59 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					this._bundleName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "bundleName", 1623358189, true));
					
				}
				
			}
			
			{
				{
					#line 60 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 60 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					// canBlindShoot is a plain bool with no absent state. isUnique, further down,
					// is the one Nullable flag.
					this._canBlindShoot = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "canBlindShoot", 847591546, true));
					
				}
				
			}
			
			#line 61 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			if (global::haxe.root.Reflect.hasField(value, "deliveryTime")) {
				
				{
					#line 62 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 62 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					// deliveryTime is converted with Runtime.toInt and stored as Nullable<int>. A
					// missing key leaves null, which is distinct from a stored 0.
					this._deliveryTime = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "deliveryTime", 1747944993, true))) );
					
				}
				
			}
			
			{
				{
					#line 63 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 63 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					// exitAimOnShoot and fastReload below are required plain bools, read the same
					// way as canBlindShoot.
					this._exitAimOnShoot = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "exitAimOnShoot", 1862707449, true));
					
				}
				
			}
			
			{
				{
					#line 64 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 64 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					this._fastReload = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "fastReload", 1291544341, true));
					
				}
				
			}
			
			{
				{
					#line 65 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 65 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					// group is a required string converted with Runtime.toString.
					this._group = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "group", 435467071, true));
					
				}
				
			}
			
			#line 66 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			if (global::haxe.root.Reflect.hasField(value, "icon")) {
				
				#line 67 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				// icon stays null when the key is absent.
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
				
			}
			
			{
				{
					#line 68 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 68 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					this._isAutomatic = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isAutomatic", 746705761, true));
					
				}
				
			}
			
			#line 69 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			if (global::haxe.root.Reflect.hasField(value, "isUnique")) {
				
				#line 70 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				// isUnique is Nullable<bool>: true, false, or null when the input lacks the key.
				this._isUnique = ((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isUnique", 1006382747, true))) );
				
			}
			
			#line 71 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			if (global::haxe.root.Reflect.hasField(value, "name")) {
				
				#line 72 "src/evtedor/slapi/defTypes/WeaponDef.hx"
				// name is optional here, unlike in WeaponUpgrade, which reads its name
				// unconditionally.
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
				
			}
			
			{
				{
					#line 73 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 73 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					object value1 = global::haxe.lang.Runtime.getField(value, "parameters", 1367260842, true);
					System.Collections.Generic.Dictionary<string, double> @object = new System.Collections.Generic.Dictionary<string, double>();
					int _g = 0;
					global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(value1);
					while (( _g < _g1.length )) {
						
						#line 73 "src/evtedor/slapi/defTypes/WeaponDef.hx"
						string v = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						
						#line 73 "src/evtedor/slapi/defTypes/WeaponDef.hx"
						// The counter advances after the name is captured in v, so Add below still
						// uses the current name.
						_g = ( _g + 1 );
						
						#line 73 "src/evtedor/slapi/defTypes/WeaponDef.hx"
						// Add throws ArgumentException if a name repeats.
						@object.Add(v, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.@field(value1, v)));
						
					}
					
					#line 73 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					this._parameters = @object;
					
				}
				
			}
			
			{
				{
					#line 74 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 74 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					// projectileId is a required string, read between the two dictionary
					// conversions.
					this._projectileId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "projectileId", 585617956, true));
					
				}
				
			}
			
			{
				{
					#line 75 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					#line 75 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					// shopPrice is also required but uses Runtime.toInt, so its dictionary holds
					// int values. An object with no fields gives an empty dictionary.
					object value2 = global::haxe.lang.Runtime.getField(value, "shopPrice", 711994803, true);
					System.Collections.Generic.Dictionary<string, int> object1 = new System.Collections.Generic.Dictionary<string, int>();
					int _g2 = 0;
					global::haxe.root.Array _g11 = global::haxe.root.Reflect.fields(value2);
					while (( _g2 < _g11.length )) {
						
						#line 75 "src/evtedor/slapi/defTypes/WeaponDef.hx"
						string v1 = global::haxe.lang.Runtime.toString(_g11.__get(_g2));
						
						#line 75 "src/evtedor/slapi/defTypes/WeaponDef.hx"
						_g2 = ( _g2 + 1 );
						
						#line 75 "src/evtedor/slapi/defTypes/WeaponDef.hx"
						object1.Add(v1, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(value2, v1)));
						
					}
					
					#line 75 "src/evtedor/slapi/defTypes/WeaponDef.hx"
					this._shopPrice = object1;
					
				}
				
			}
			
			#line 76 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			// weaponType is the last key read, without a presence check.
			this._weaponType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "weaponType", 1760580534, true));
		}
		
		
		public string weaponType {
			get {
				return this._get_weaponType();
			}
		}
		
		
		public System.Collections.Generic.Dictionary<string, int> shopPrice {
			get {
				return this._get_shopPrice();
			}
		}
		
		
		public string projectileId {
			get {
				return this._get_projectileId();
			}
		}
		
		
		/// <summary>
		/// Returns the same dictionary instance on every call, so edits made through it change this
		/// record.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, double> parameters {
			get {
				return this._get_parameters();
			}
		}
		
		
		public string name {
			get {
				return this._get_name();
			}
		}
		
		
		public global::System.Nullable<bool> isUnique {
			get {
				return this._get_isUnique();
			}
		}
		
		
		public bool isAutomatic {
			get {
				return this._get_isAutomatic();
			}
		}
		
		
		public string icon {
			get {
				return this._get_icon();
			}
		}
		
		
		public string group {
			get {
				return this._get_group();
			}
		}
		
		
		public bool fastReload {
			get {
				return this._get_fastReload();
			}
		}
		
		
		public bool exitAimOnShoot {
			get {
				return this._get_exitAimOnShoot();
			}
		}
		
		
		public global::System.Nullable<int> deliveryTime {
			get {
				return this._get_deliveryTime();
			}
		}
		
		
		public bool canBlindShoot {
			get {
				return this._get_canBlindShoot();
			}
		}
		
		
		public string bundleName {
			get {
				return this._get_bundleName();
			}
		}
		
		/// <summary>
		/// Backing fields set once by the constructor. Only _deliveryTime, _icon, _isUnique and
		/// _name can stay null because their keys are absent.
		/// </summary>
		protected string _bundleName;
		
		protected bool _canBlindShoot;
		
		protected global::System.Nullable<int> _deliveryTime;
		
		protected bool _exitAimOnShoot;
		
		protected bool _fastReload;
		
		protected string _group;
		
		protected string _icon;
		
		protected bool _isAutomatic;
		
		protected global::System.Nullable<bool> _isUnique;
		
		protected string _name;
		
		protected System.Collections.Generic.Dictionary<string, double> _parameters;
		
		protected string _projectileId;
		
		protected System.Collections.Generic.Dictionary<string, int> _shopPrice;
		
		protected string _weaponType;
		
		
		#line 58 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		/// <summary>
		/// Each getter returns its backing field directly. The public properties are the only route
		/// for code outside the class hierarchy.
		/// </summary>
		protected string _get_bundleName() {
			#line 58 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._bundleName;
			
		}
		
		
		#line 59 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected bool _get_canBlindShoot() {
			#line 59 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._canBlindShoot;
			
		}
		
		
		#line 61 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected global::System.Nullable<int> _get_deliveryTime() {
			#line 61 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._deliveryTime;
			
		}
		
		
		#line 63 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected bool _get_exitAimOnShoot() {
			#line 63 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._exitAimOnShoot;
			
		}
		
		
		#line 64 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected bool _get_fastReload() {
			#line 64 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._fastReload;
			
		}
		
		
		#line 65 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected string _get_group() {
			#line 65 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._group;
			
		}
		
		
		#line 67 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected string _get_icon() {
			#line 67 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._icon;
			
		}
		
		
		#line 68 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected bool _get_isAutomatic() {
			#line 68 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._isAutomatic;
			
		}
		
		
		#line 70 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected global::System.Nullable<bool> _get_isUnique() {
			#line 70 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._isUnique;
			
		}
		
		
		#line 72 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected string _get_name() {
			#line 72 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._name;
			
		}
		
		
		#line 73 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected System.Collections.Generic.Dictionary<string, double> _get_parameters() {
			#line 73 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._parameters;
			
		}
		
		
		#line 74 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected string _get_projectileId() {
			#line 74 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._projectileId;
			
		}
		
		
		#line 75 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected System.Collections.Generic.Dictionary<string, int> _get_shopPrice() {
			#line 75 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._shopPrice;
			
		}
		
		
		#line 76 "src/evtedor/slapi/defTypes/WeaponDef.hx"
		protected string _get_weaponType() {
			#line 76 "src/evtedor/slapi/defTypes/WeaponDef.hx"
			return this._weaponType;
			
		}
		
	}
}
