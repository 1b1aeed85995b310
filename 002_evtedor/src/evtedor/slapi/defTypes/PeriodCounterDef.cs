/*
 * Reads three integer settings and a string type from a Haxe object into read-only fields when
 * constructed. None of the four values is checked for presence or range here. Each public property
 * simply returns its stored field through a protected getter.
 */
using System;

namespace evtedor.slapi.defTypes {
	public class PeriodCounterDef {
		public PeriodCounterDef(Object value) {
			this._maxCount = ((int)(haxe.lang.Runtime.getField_f(value, "maxCount", 1954584459, true)));
			this._resetPeriod = ((int)(haxe.lang.Runtime.getField_f(value, "resetPeriod", 1529865264, true)));
			this._resetUpdateTime = ((int)(haxe.lang.Runtime.getField_f(value, "resetUpdateTime", 1301871973, true)));
			// type is converted with Runtime.toString, unlike the three counts, which are read
			// with getField_f and cast to int.
			this._type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}

		protected int _maxCount;

		protected int _resetPeriod;

		protected int _resetUpdateTime;

		protected string _type;

		public string type {
			get {
				return this._get_type();
			}
		}

		public int resetUpdateTime {
			get {
				return this._get_resetUpdateTime();
			}
		}

		public int resetPeriod {
			get {
				return this._get_resetPeriod();
			}
		}

		public int maxCount {
			get {
				return this._get_maxCount();
			}
		}

		protected int _get_maxCount() {
			return this._maxCount;
		}

		protected int _get_resetPeriod() {
			return this._resetPeriod;
		}

		protected int _get_resetUpdateTime() {
			return this._resetUpdateTime;
		}

		protected string _get_type() {
			return this._type;
		}

	}
}
