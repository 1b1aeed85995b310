namespace evtedor.slapi.defTypes {
	/// <summary>
	/// One entry of the offerConditions or tutorialConditions section: an object with a single
	/// condition key (haveWeapon, captureRegion, counter, ...) and its argument. The logic checks
	/// conditions on their dynamic form (ConditionModule.checkCondition); nothing reads a field of
	/// this typed form.
	/// </summary>
	public class ConditionDef {
		public ConditionDef(object value) {
		}
	}
}
