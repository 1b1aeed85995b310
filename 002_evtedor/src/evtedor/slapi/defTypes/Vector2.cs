/*
 * Holds a pair of doubles, x and y, read with getField_f from a dynamic object in the constructor
 * and exposed through get-only properties.
 */
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class Vector2 {
		
		public Vector2(object value) {
			#line 140 "src/evtedor/slapi/defTypes/TutorialStepDef.hx"
			// getField_f already yields a double, so the cast leaves the value unchanged. Both
			// keys are read with no presence check.
			this._x = ((double) (global::haxe.lang.Runtime.getField_f(value, "x", 120, true)) );
			
			#line 141 "src/evtedor/slapi/defTypes/TutorialStepDef.hx"
			this._y = ((double) (global::haxe.lang.Runtime.getField_f(value, "y", 121, true)) );
		}
		
		
		public double y {
			get {
				return this._get_y();
			}
		}
		
		
		public double x {
			get {
				return this._get_x();
			}
		}
		
		protected double _x;
		
		protected double _y;
		
		
		#line 137 "src/evtedor/slapi/defTypes/TutorialStepDef.hx"
		protected double _get_x() {
			#line 137 "src/evtedor/slapi/defTypes/TutorialStepDef.hx"
			return this._x;
			
		}
		
		
		#line 138 "src/evtedor/slapi/defTypes/TutorialStepDef.hx"
		protected double _get_y() {
			#line 138 "src/evtedor/slapi/defTypes/TutorialStepDef.hx"
			return this._y;
			
		}
		
	}
}
