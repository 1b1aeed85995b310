/*
 * Holds one tier entry as two integers, tier and value, read from a dynamic object when
 * constructed and exposed through get-only properties.
 */
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class ResourceExchangeDef_tiers_element {
		
		public ResourceExchangeDef_tiers_element(object value) {
			#line 137 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
			// getField_f returns the field as a double, and the C# cast to int truncates toward
			// zero: 4.0 becomes 4 and 2.7 becomes 2. Both keys are read with no presence check.
			this._tier = ((int) (global::haxe.lang.Runtime.getField_f(value, "tier", 1291633954, true)) );
			
			#line 138 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
			this._value = ((int) (global::haxe.lang.Runtime.getField_f(value, "value", 834174833, true)) );
		}
		
		
		public int value {
			get {
				return this._get_value();
			}
		}
		
		
		public int tier {
			get {
				return this._get_tier();
			}
		}
		
		
		protected int _tier;
		
		protected int _value;
		
		
		#line 141 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
		protected int _get_tier() {
			#line 141 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
			return this._tier;
			
		}
		
		
		#line 142 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
		protected int _get_value() {
			#line 142 "src/evtedor/slapi/defTypes/ResourceExchangeDef.hx"
			return this._value;
			
		}
		
	}
}
