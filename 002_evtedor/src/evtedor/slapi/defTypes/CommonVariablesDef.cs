/*
 * Copies four game-wide settings out of a dynamic object once, in the constructor, into protected
 * fields. Each public property reads its field back through a protected getter, and nothing in
 * this class writes the fields again.
 */
namespace evtedor.slapi.defTypes {
	/// <summary>
	/// Game-wide settings from the "commonVariables" section of the definitions; periods in ms.
	/// </summary>
	public class CommonVariablesDef {
		public CommonVariablesDef(object value) {
			// The number is read as a double and then cast, so a fractional value is truncated
			// toward zero: 7.9 becomes 7.
			this._maxMonsters = ((int) (global::haxe.lang.Runtime.getField_f(value, "maxMonsters", 1465863645, true)) );
			this._nextGiftPeriod = global::haxe.lang.Runtime.getField_f(value, "nextGiftPeriod", 1293795300, true);
			this._nextWishPeriod = global::haxe.lang.Runtime.getField_f(value, "nextWishPeriod", 1179875419, true);
			// Unlike the three numeric reads, this one goes through getField and then a string
			// conversion.
			this._oneEnergyProductId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "oneEnergyProductId", 844465980, true));
		}
		
		
		public string oneEnergyProductId {
			get {
				return this._get_oneEnergyProductId();
			}
		}
		
		
		public double nextWishPeriod {
			get {
				return this._get_nextWishPeriod();
			}
		}
		
		
		public double nextGiftPeriod {
			get {
				return this._get_nextGiftPeriod();
			}
		}
		
		
		public int maxMonsters {
			get {
				return this._get_maxMonsters();
			}
		}
		
		
		protected int _get_maxMonsters() {
			return this._maxMonsters;
		}
		
		
		protected double _get_nextGiftPeriod() {
			return this._nextGiftPeriod;
		}
		
		
		protected double _get_nextWishPeriod() {
			return this._nextWishPeriod;
		}
		
		
		protected string _get_oneEnergyProductId() {
			return this._oneEnergyProductId;
		}
		
		
		protected int _maxMonsters;
		
		protected double _nextGiftPeriod;
		
		protected double _nextWishPeriod;
		
		protected string _oneEnergyProductId;
		
	}
}
