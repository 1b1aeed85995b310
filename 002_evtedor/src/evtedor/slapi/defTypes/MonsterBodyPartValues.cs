/*
 * Builds two lookup tables from a loosely typed Haxe object. Every field of its damageMultipliers
 * sub-object becomes a string-to-double entry, and every field of its rewardForKill sub-object
 * becomes a string-to-int entry. Both tables are filled once in the constructor and are afterwards
 * only read back through the read-only properties, which hand out the stored dictionaries
 * themselves.
 */
using System;

namespace evtedor.slapi.defTypes {
	public class MonsterBodyPartValues {
		public MonsterBodyPartValues(Object value) {
			System.Collections.Generic.Dictionary<string,double> damageMultipliersMap = null;
			Object damageMultipliersObject = haxe.lang.Runtime.getField(value, "damageMultipliers", 757741987, true);
			System.Collections.Generic.Dictionary<string,double> damageMultipliersResult = new System.Collections.Generic.Dictionary<string,double>(){ };
			{
				int index = 0;
				haxe.root.Array fieldNames = haxe.root.Reflect.fields(damageMultipliersObject);
				while (index < fieldNames.length) {
					string key = haxe.lang.Runtime.toString(fieldNames.__get(index));
					++index;
					// Dictionary.Add throws on a repeated key, so each name in the field list has
					// to occur only once.
					damageMultipliersResult.Add(key, haxe.lang.Runtime.toDouble(haxe.root.Reflect.@field(damageMultipliersObject, key)));
				}
			}
			damageMultipliersMap = damageMultipliersResult;
			this._damageMultipliers = damageMultipliersMap;
			System.Collections.Generic.Dictionary<string,int> rewardForKillMap = null;
			Object rewardForKillObject = haxe.lang.Runtime.getField(value, "rewardForKill", 555447192, true);
			System.Collections.Generic.Dictionary<string,int> rewardForKillResult = new System.Collections.Generic.Dictionary<string,int>(){ };
			{
				int index = 0;
				// Same walk as above, but each value goes through Runtime.toInt, so rewardForKill
				// entries are stored as integers.
				haxe.root.Array fieldNames = haxe.root.Reflect.fields(rewardForKillObject);
				while (index < fieldNames.length) {
					string key1 = haxe.lang.Runtime.toString(fieldNames.__get(index));
					++index;
					rewardForKillResult.Add(key1, haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(rewardForKillObject, key1)));
				}
			}
			rewardForKillMap = rewardForKillResult;
			this._rewardForKill = rewardForKillMap;
		}

		protected System.Collections.Generic.Dictionary<string,double> _damageMultipliers;

		protected System.Collections.Generic.Dictionary<string,int> _rewardForKill;

		/// <summary>
		/// Returns the stored dictionary itself rather than a copy, so changes a caller makes are
		/// seen by every later reader.
		/// </summary>
		public System.Collections.Generic.Dictionary<string,int> rewardForKill {
			get {
				return this._get_rewardForKill();
			}
		}

		public System.Collections.Generic.Dictionary<string,double> damageMultipliers {
			get {
				return this._get_damageMultipliers();
			}
		}

		protected System.Collections.Generic.Dictionary<string,double> _get_damageMultipliers() {
			return this._damageMultipliers;
		}

		protected System.Collections.Generic.Dictionary<string,int> _get_rewardForKill() {
			return this._rewardForKill;
		}

	}
}
