/*
 * Wraps a dynamic object whose tiers key holds a list. Each entry of the list becomes a
 * ResourceExchangeDef_tiers_element, in the same order, and the result is exposed as a get-only
 * array property.
 */
using System;
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class ResourceExchangeDef {
		
		/// <summary>
		/// tiers is read without a presence check, and the cast result is used for its length with
		/// no null test. A null tiers value therefore makes the length access throw
		/// NullReferenceException, while an empty list gives a zero-length array.
		/// </summary>
		public ResourceExchangeDef(object value) {
			{
				{
					#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
					{
						#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
						global::haxe.root.Array this2 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "tiers", 271563025, true)) );
						#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
						// The array is sized up front from the list length and filled by index, so
						// element i comes from entry i. For a three-entry list the loop runs with
						// _g = 0, 1 and 2.
						global::evtedor.slapi.defTypes.ResourceExchangeDef_tiers_element[] this1 = new global::evtedor.slapi.defTypes.ResourceExchangeDef_tiers_element[this2.length];
						{
							#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
							int _g = 0;
							#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
							while (( _g < this2.length )) {
								
								#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
								object _el = this2.__get(_g);
								
								#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
								this1[_g] = new global::evtedor.slapi.defTypes.ResourceExchangeDef_tiers_element(_el);
								
								#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
								_g = ( _g + 1 );
								
							}
							
						}
						
						#line 144 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
						this._tiers = this1;
						
					}
					
				}
				
			}
		}
		
		
		public global::evtedor.slapi.defTypes.ResourceExchangeDef_tiers_element[] tiers {
			get {
				return this._get_tiers();
			}
		}
		
		
		protected global::evtedor.slapi.defTypes.ResourceExchangeDef_tiers_element[] _tiers;
		
		
		#line 145 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
		/// <summary>
		/// Returns the stored array itself, so changes to its elements are seen by every holder of
		/// this object.
		/// </summary>
		protected global::evtedor.slapi.defTypes.ResourceExchangeDef_tiers_element[] _get_tiers() {
			#line 145 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
			return this._tiers;
			
		}
		
	}
}
