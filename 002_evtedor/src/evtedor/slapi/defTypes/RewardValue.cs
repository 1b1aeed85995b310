/*
 * Builds a reward record from a dynamic object with three optional parts: two name-to-count maps,
 * consumables and resources, and a weaponId string. Each part is read only when Reflect.hasField
 * finds its key, so a missing part leaves the property null rather than an empty map or string.
 * Map entries are copied into new dictionaries, with values converted by Runtime.toInt. The
 * properties then return the stored values through protected getters.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class RewardValue {
		
		public RewardValue(object value) {
			#line default
			if (global::haxe.root.Reflect.hasField(value, "consumables")) {
				
				{
					{
						#line 20 "src/evtedor/slapi/defTypes/RewardValue.hx"
						#line 20 "src/evtedor/slapi/defTypes/RewardValue.hx"
						// The nested object's field names become keys. For { a: 2, b: 7 } this
						// produces a→2 and b→7. An object with no fields produces an empty
						// dictionary that is not null.
						object value1 = global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true);
						System.Collections.Generic.Dictionary<string, int> @object = new System.Collections.Generic.Dictionary<string, int>();
						int _g = 0;
						global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(value1);
						while (( _g < _g1.length )) {
							
							#line 20 "src/evtedor/slapi/defTypes/RewardValue.hx"
							string v = global::haxe.lang.Runtime.toString(_g1.__get(_g));
							
							#line 20 "src/evtedor/slapi/defTypes/RewardValue.hx"
							_g = ( _g + 1 );
							
							#line 20 "src/evtedor/slapi/defTypes/RewardValue.hx"
							// Each value is converted with Runtime.toInt before being stored, and
							// Add throws ArgumentException on a repeated key.
							@object.Add(v, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(value1, v)));
							
						}
						
						#line 20 "src/evtedor/slapi/defTypes/RewardValue.hx"
						this._consumables = @object;
						
					}
					
				}
				
			}
			
			#line 21 "src/evtedor/slapi/defTypes/RewardValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "resources")) {
				
				{
					{
						#line 21 "src/evtedor/slapi/defTypes/RewardValue.hx"
						#line 21 "src/evtedor/slapi/defTypes/RewardValue.hx"
						// resources goes through the same conversion as consumables, into its own
						// separate dictionary.
						object value2 = global::haxe.lang.Runtime.getField(value, "resources", 967890917, true);
						System.Collections.Generic.Dictionary<string, int> object1 = new System.Collections.Generic.Dictionary<string, int>();
						int _g2 = 0;
						global::haxe.root.Array _g11 = global::haxe.root.Reflect.fields(value2);
						while (( _g2 < _g11.length )) {
							
							#line 21 "src/evtedor/slapi/defTypes/RewardValue.hx"
							string v1 = global::haxe.lang.Runtime.toString(_g11.__get(_g2));
							
							#line 21 "src/evtedor/slapi/defTypes/RewardValue.hx"
							_g2 = ( _g2 + 1 );
							
							#line 21 "src/evtedor/slapi/defTypes/RewardValue.hx"
							object1.Add(v1, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(value2, v1)));
							
						}
						
						#line 21 "src/evtedor/slapi/defTypes/RewardValue.hx"
						this._resources = object1;
						
					}
					
				}
				
			}
			
			#line 22 "src/evtedor/slapi/defTypes/RewardValue.hx"
			if (global::haxe.root.Reflect.hasField(value, "weaponId")) {
				
				#line 23 "src/evtedor/slapi/defTypes/RewardValue.hx"
				// weaponId is converted with Runtime.toString only when the key exists; otherwise
				// it stays null.
				this._weaponId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "weaponId", 228345303, true));
				
			}
		}
		
		
		public string weaponId {
			get {
				return this._get_weaponId();
			}
		}
		
		
		/// <summary>
		/// Returns the held dictionary itself. Null means the input had no resources key, while an
		/// empty dictionary means the key held an object with no fields.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> resources {
			get {
				return this._get_resources();
			}
		}
		
		
		public System.Collections.Generic.Dictionary<string, int> consumables {
			get {
				return this._get_consumables();
			}
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _consumables;
		
		protected System.Collections.Generic.Dictionary<string, int> _resources;
		
		protected string _weaponId;
		
		
		#line 18 "src/evtedor/slapi/defTypes/RewardValue.hx"
		protected System.Collections.Generic.Dictionary<string, int> _get_consumables() {
			#line 18 "src/evtedor/slapi/defTypes/RewardValue.hx"
			return this._consumables;
			
		}
		
		
		#line 19 "src/evtedor/slapi/defTypes/RewardValue.hx"
		protected System.Collections.Generic.Dictionary<string, int> _get_resources() {
			#line 19 "src/evtedor/slapi/defTypes/RewardValue.hx"
			return this._resources;
			
		}
		
		
		#line 22 "src/evtedor/slapi/defTypes/RewardValue.hx"
		protected string _get_weaponId() {
			#line 22 "src/evtedor/slapi/defTypes/RewardValue.hx"
			return this._weaponId;
			
		}
		
	}
}
