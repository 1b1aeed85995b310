/*
 * Copies acceleration and speed from a Haxe object into doubles when constructed. Both values stay
 * fixed afterwards and are read through public properties that defer to protected getters.
 */
using System;

namespace evtedor.slapi.defTypes {
	public class MovingPresetDef {
		public MovingPresetDef(Object value) {
			this._acceleration = ((double)(haxe.lang.Runtime.getField_f(value, "acceleration", 442564672, true)));
			this._speed = ((double)(haxe.lang.Runtime.getField_f(value, "speed", 23697287, true)));
		}

		protected double _acceleration;

		protected double _speed;

		public double speed {
			get {
				return this._get_speed();
			}
		}

		public double acceleration {
			get {
				return this._get_acceleration();
			}
		}

		protected double _get_acceleration() {
			return this._acceleration;
		}

		protected double _get_speed() {
			return this._speed;
		}

	}
}
