/*
 * Lists the reasons a resource can change as enum values, each an index plus a parameter list,
 * built on the Haxe runtime's ParamEnum. Reasons that carry an id come from static factory methods
 * that build a new value on each call. Reasons without one are single shared static instances.
 * getTag turns an index back into a name through __hx_constructs, so that array's order must match
 * the indices the factories and fields pass.
 */
namespace evtedor.modules {
	/// <summary>
	/// Why a resource changed; the constructor name and its detail go into the stat record.
	/// Constructors 0-8 carry the id of what was bought or collected, 9-15 carry nothing.
	/// </summary>
	public class ResourceChangeReason : haxe.lang.ParamEnum {
		/// <summary>
		/// The index selects the reason and the params array holds its detail; the factories and
		/// fields below each pass their own fixed index.
		/// </summary>
		public   ResourceChangeReason(int index, object[] @params) : base(((int) (index) ), @params) {
		}
		
		
		/// <summary>
		/// Names are in index order, so entry n is the tag of the reason built with index n; adding
		/// or moving a reason means keeping this array and those indices in step.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"WeaponBuy", "UpgradeBuy", "WeaponSpeedUp", "UpdradeSpeedUp", "ConsumableBuy", "Pack", "Offer", "AchievementCollect", "PaymentService", "DailyBonus", "GiftBonus", "EnergyBuy", "LevelUpBonus", "MissionReward", "DebugResources", "TutorialCorrection"};
		
		/// <summary>
		/// Each call wraps the id in a new one-element params array; a null id goes in as null.
		/// </summary>
		public static   evtedor.modules.ResourceChangeReason WeaponBuy(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (0) ), new object[]{id});
		}
		
		
		public static   evtedor.modules.ResourceChangeReason UpgradeBuy(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (1) ), new object[]{id});
		}
		
		
		public static   evtedor.modules.ResourceChangeReason WeaponSpeedUp(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (2) ), new object[]{id});
		}
		
		
		public static   evtedor.modules.ResourceChangeReason UpdradeSpeedUp(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (3) ), new object[]{id});
		}
		
		
		public static   evtedor.modules.ResourceChangeReason ConsumableBuy(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (4) ), new object[]{id});
		}
		
		
		public static   evtedor.modules.ResourceChangeReason Pack(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (5) ), new object[]{id});
		}
		
		
		public static   evtedor.modules.ResourceChangeReason Offer(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (6) ), new object[]{id});
		}
		
		
		public static   evtedor.modules.ResourceChangeReason AchievementCollect(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (7) ), new object[]{id});
		}
		
		
		public static   evtedor.modules.ResourceChangeReason PaymentService(string id) {
			return new global::evtedor.modules.ResourceChangeReason(((int) (8) ), new object[]{id});
		}
		
		
		/// <summary>
		/// Parameterless reasons are created once and shared, so every use of DailyBonus refers to
		/// the same instance.
		/// </summary>
		public static readonly evtedor.modules.ResourceChangeReason DailyBonus = new global::evtedor.modules.ResourceChangeReason(((int) (9) ), new object[]{});
		
		public static readonly evtedor.modules.ResourceChangeReason GiftBonus = new global::evtedor.modules.ResourceChangeReason(((int) (10) ), new object[]{});
		
		public static readonly evtedor.modules.ResourceChangeReason EnergyBuy = new global::evtedor.modules.ResourceChangeReason(((int) (11) ), new object[]{});
		
		public static readonly evtedor.modules.ResourceChangeReason LevelUpBonus = new global::evtedor.modules.ResourceChangeReason(((int) (12) ), new object[]{});
		
		public static readonly evtedor.modules.ResourceChangeReason MissionReward = new global::evtedor.modules.ResourceChangeReason(((int) (13) ), new object[]{});
		
		public static readonly evtedor.modules.ResourceChangeReason DebugResources = new global::evtedor.modules.ResourceChangeReason(((int) (14) ), new object[]{});
		
		public static readonly evtedor.modules.ResourceChangeReason TutorialCorrection = new global::evtedor.modules.ResourceChangeReason(((int) (15) ), new object[]{});
		
		/// <summary>
		/// Looks the name up by index: MissionReward has index 13, and __hx_constructs[13] is
		/// "MissionReward".
		/// </summary>
		public override   string getTag() {
			return global::evtedor.modules.ResourceChangeReason.__hx_constructs[((int) (this.index) )];
		}
	}
}
