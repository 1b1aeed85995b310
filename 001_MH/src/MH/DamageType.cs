/*
 * Damage categories, with NotDefined as the default zero value.
 */
namespace MH{
    public enum DamageType {
        NotDefined,
        Melee
	}   
}
