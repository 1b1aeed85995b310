/*
 * Wraps the energy section. The constructor reads three numbers from the raw object, and each
 * getter-only property returns its stored value through a protected _get_ method.
 */
using haxe.lang;

namespace evtedor.slapi.defTypes
{
	public class EnergyDef
	{
		public EnergyDef(object value)
		{
			// maximumEnergy and refillCost are read as floating-point values and cast to int,
			// which truncates toward zero, so 4.9 becomes 4. onePointRefillDuration keeps its
			// fractional part.
			this._maximumEnergy = (int) Runtime.getField_f(value, "maximumEnergy", 1016329416, true);
			this._onePointRefillDuration = Runtime.getField_f(value, "onePointRefillDuration", 820503252, true);
			this._refillCost = (int) Runtime.getField_f(value, "refillCost", 1027507491, true);
		}
		
		
		#region refillCost
		public int refillCost
		{
			get { return _get_refillCost(); }
		}
		#endregion
		
		
		#region onePointRefillDuration
		public double onePointRefillDuration
		{
			get { return _get_onePointRefillDuration(); }
		}
		#endregion
		
		
		#region maximumEnergy
		public int maximumEnergy
		{
			get { return _get_maximumEnergy(); }
		}
		#endregion
		
		
		protected int _refillCost;
		protected double _onePointRefillDuration;
		protected int _maximumEnergy;
		
		
		#region maximumEnergy
		protected int _get_maximumEnergy ()
		{
			return this._maximumEnergy;
		}
		#endregion
		
		
		#region onePointRefillDuration
		protected double _get_onePointRefillDuration ()
		{
			return this._onePointRefillDuration;
		}
		#endregion
		
		
		#region refillCost
		protected int _get_refillCost ()
		{
			return this._refillCost;
		}
		#endregion
	}
}
