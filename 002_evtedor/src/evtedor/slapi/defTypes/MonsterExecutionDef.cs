/*
 * Reads the single number weaponCritMultipier from a Haxe object in the constructor and exposes it
 * as a read-only double through a protected getter.
 */
using System;

namespace evtedor.slapi.defTypes {
	public class MonsterExecutionDef {
		public MonsterExecutionDef(Object value) {
			this._weaponCritMultipier = ((double)(haxe.lang.Runtime.getField_f(value, "weaponCritMultipier", 1705758057, true)));
		}

		protected double _weaponCritMultipier;

		public double weaponCritMultipier {
			get {
				return this._get_weaponCritMultipier();
			}
		}

		protected double _get_weaponCritMultipier() {
			return this._weaponCritMultipier;
		}

	}
}
