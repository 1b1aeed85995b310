/*
 * Holds the exp and hardPrize integers of one player level, read once from a Haxe object in the
 * constructor and exposed as read-only properties through protected getters.
 */
using System;

namespace evtedor.slapi.defTypes {
	public class PlayerLevelDef {
		public PlayerLevelDef(Object value) {
			this._exp = ((int)(haxe.lang.Runtime.getField_f(value, "exp", 5049501, true)));
			this._hardPrize = ((int)(haxe.lang.Runtime.getField_f(value, "hardPrize", 975679399, true)));
		}

		protected int _exp;

		protected int _hardPrize;

		public int hardPrize {
			get {
				return this._get_hardPrize();
			}
		}

		public int exp {
			get {
				return this._get_exp();
			}
		}

		protected int _get_exp() {
			return this._exp;
		}

		protected int _get_hardPrize() {
			return this._hardPrize;
		}

	}
}
