/*
 * Groups eighteen feature modules, from player to period counters, under one object so callers
 * reach each one through a single field. The fields stay null until init builds every module from
 * the same Context. The __hx_ methods give dynamic access by field-name hash: get and set read or
 * replace single modules, invoke runs init with its argument taken from an array, and getFields
 * lists the field names. Any hash not matched here is passed to the HxObject base.
 */
namespace evtedor.modules
{
	using haxe.lang;
	using haxe.root;
	
	/// <summary>
	/// Holds one reference per module and no other state of its own, so an instance is only useful
	/// after init has run.
	/// </summary>
	public class Modules : global::haxe.lang.HxObject
	{
	/// <summary>
	/// The empty-object constructor skips the normal constructor path. The runtime uses it in
	/// __hx_createEmpty to make an instance without running __hx_ctor_evtedor_modules_Modules.
	/// </summary>
	public    Modules(global::haxe.lang.EmptyObject empty)
	{
	}
	
	
	
	/// <summary>
	/// The normal constructor only runs the static constructor body, which is empty, so a new
	/// instance still has every module field null.
	/// </summary>
	public    Modules()
	{
		global::evtedor.modules.Modules.__hx_ctor_evtedor_modules_Modules(this);
	}
	
	
	/// <summary>
	/// The body is empty, so construction does no setup; all module creation is left to init.
	/// </summary>
	public static    void __hx_ctor_evtedor_modules_Modules(global::evtedor.modules.Modules __temp_me50)
	{
	}
	
	
	public static new object __hx_createEmpty()
	{
		return new global::evtedor.modules.Modules(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
	}
	
	
	/// <summary>
	/// The argument array is ignored and a plain instance comes back without init, so the module
	/// fields are null until init is called.
	/// </summary>
	public static new object __hx_create(global::haxe.root.Array arr)
	{
		return new global::evtedor.modules.Modules();
	}
	
	
	/// <summary>
	/// Each module field is public and mutable, and it can be replaced directly or through
	/// __hx_setField after init has filled it.
	/// </summary>
	public   global::evtedor.modules.PlayerModule player;
	
	public   global::evtedor.modules.MissionsModule missions;
	
	public   global::evtedor.modules.DebugModule debug;
	
	public   global::evtedor.modules.WeaponsModule weapons;
	
	public   global::evtedor.modules.ConsumablesModule consumables;
	
	public   global::evtedor.modules.EnergyModule energy;
	
	public   global::evtedor.modules.RandomModule random;
	
	public   global::evtedor.modules.ResourceExchangeModule resourceExchange;
	
	public   global::evtedor.modules.OffersModule offers;
	
	public   global::evtedor.modules.GiftsModule gifts;
	
	public   global::evtedor.modules.AchievementsModule achievements;
	
	public   global::evtedor.modules.SessionModule session;
	
	public   global::evtedor.modules.TimeZoneModule timeZone;
	
	public   global::evtedor.modules.IncomingModule incomings;
	
	public   global::evtedor.modules.WishesModule wishes;
	
	public   global::evtedor.modules.ConditionModule condition;
	
	public   global::evtedor.modules.TutorialModule tutorial;
	
	public   global::evtedor.modules.PeriodCounterModule periodCounters;
	
	
	/// <summary>
	/// Every module gets the same context reference. Calling init a second time builds new
	/// instances for all eighteen fields and drops the old ones.
	/// </summary>
	public virtual   void init(global::evtedor.Context context)
	{
		// Modules are built in this fixed order, so a constructor that throws leaves this field
		// and any earlier ones set and every later field still null or holding the previous
		// instance.
		this.player = new global::evtedor.modules.PlayerModule(context);
		this.missions = new global::evtedor.modules.MissionsModule(context);
		this.debug = new global::evtedor.modules.DebugModule(context);
		this.weapons = new global::evtedor.modules.WeaponsModule(context);
		this.consumables = new global::evtedor.modules.ConsumablesModule(context);
		this.energy = new global::evtedor.modules.EnergyModule(context);
		this.random = new global::evtedor.modules.RandomModule(context);
		this.resourceExchange = new global::evtedor.modules.ResourceExchangeModule(context);
		this.offers = new global::evtedor.modules.OffersModule(context);
		this.gifts = new global::evtedor.modules.GiftsModule(context);
		this.achievements = new global::evtedor.modules.AchievementsModule(context);
		this.session = new global::evtedor.modules.SessionModule(context);
		this.timeZone = new global::evtedor.modules.TimeZoneModule(context);
		this.incomings = new global::evtedor.modules.IncomingModule(context);
		this.wishes = new global::evtedor.modules.WishesModule(context);
		this.condition = new global::evtedor.modules.ConditionModule(context);
		this.tutorial = new global::evtedor.modules.TutorialModule(context);
		this.periodCounters = new global::evtedor.modules.PeriodCounterModule(context);
	}
	
	
	/// <summary>
	/// Returns the assigned value so that the dynamic assignment can be used as an expression.
	/// </summary>
	public override   object __hx_setField(string @field, int hash, object value, bool handleProperties)
	{
		// The hash picks the field, and the field string is only passed on to the base in the
		// default case.
		switch (hash)
		{
			case 78050328:
			{
				// The cast throws InvalidCastException if the value is not a PeriodCounterModule,
				// but a null is accepted and clears the field. The other cases follow the same
				// rule for their own module types.
				this.periodCounters = ((global::evtedor.modules.PeriodCounterModule) (value) );
				return value;
			}
			
			
			case 45453214:
			{
				this.tutorial = ((global::evtedor.modules.TutorialModule) (value) );
				return value;
			}
			
			
			case 2083776923:
			{
				this.condition = ((global::evtedor.modules.ConditionModule) (value) );
				return value;
			}
			
			
			case 1440589141:
			{
				this.wishes = ((global::evtedor.modules.WishesModule) (value) );
				return value;
			}
			
			
			case 394496205:
			{
				this.incomings = ((global::evtedor.modules.IncomingModule) (value) );
				return value;
			}
			
			
			case 1901733081:
			{
				this.timeZone = ((global::evtedor.modules.TimeZoneModule) (value) );
				return value;
			}
			
			
			case 328734550:
			{
				this.session = ((global::evtedor.modules.SessionModule) (value) );
				return value;
			}
			
			
			case 107716900:
			{
				this.achievements = ((global::evtedor.modules.AchievementsModule) (value) );
				return value;
			}
			
			
			case 335213187:
			{
				this.gifts = ((global::evtedor.modules.GiftsModule) (value) );
				return value;
			}
			
			
			case 1614086999:
			{
				this.offers = ((global::evtedor.modules.OffersModule) (value) );
				return value;
			}
			
			
			case 1387911441:
			{
				this.resourceExchange = ((global::evtedor.modules.ResourceExchangeModule) (value) );
				return value;
			}
			
			
			case 932127235:
			{
				this.random = ((global::evtedor.modules.RandomModule) (value) );
				return value;
			}
			
			
			case 2067310792:
			{
				this.energy = ((global::evtedor.modules.EnergyModule) (value) );
				return value;
			}
			
			
			case 1021241968:
			{
				this.consumables = ((global::evtedor.modules.ConsumablesModule) (value) );
				return value;
			}
			
			
			case 1522559511:
			{
				this.weapons = ((global::evtedor.modules.WeaponsModule) (value) );
				return value;
			}
			
			
			case 1461670483:
			{
				this.debug = ((global::evtedor.modules.DebugModule) (value) );
				return value;
			}
			
			
			case 1621328551:
			{
				this.missions = ((global::evtedor.modules.MissionsModule) (value) );
				return value;
			}
			
			
			case 934865761:
			{
				this.player = ((global::evtedor.modules.PlayerModule) (value) );
				return value;
			}
			
			
			default:
			{
				// Hashes that match no module field go to HxObject, so the base class decides how
				// unknown fields are handled.
				return base.__hx_setField(@field, hash, value, handleProperties);
			}
			
		}
	}
	
	
	public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
	{
		switch (hash)
		{
			// For init it returns a Closure bound to this instance and the same hash, so calling
			// it later goes through __hx_invokeField.
			case 1169898256:
			{
				return new global::haxe.lang.Closure(this, "init", 1169898256);
			}
			
			
			// Field reads return the current reference, which is null if init has not run.
			case 78050328:
			{
				return this.periodCounters;
			}
			
			
			case 45453214:
			{
				return this.tutorial;
			}
			
			
			case 2083776923:
			{
				return this.condition;
			}
			
			
			case 1440589141:
			{
				return this.wishes;
			}
			
			
			case 394496205:
			{
				return this.incomings;
			}
			
			
			case 1901733081:
			{
				return this.timeZone;
			}
			
			
			case 328734550:
			{
				return this.session;
			}
			
			
			case 107716900:
			{
				return this.achievements;
			}
			
			
			case 335213187:
			{
				return this.gifts;
			}
			
			
			case 1614086999:
			{
				return this.offers;
			}
			
			
			case 1387911441:
			{
				return this.resourceExchange;
			}
			
			
			case 932127235:
			{
				return this.random;
			}
			
			
			case 2067310792:
			{
				return this.energy;
			}
			
			
			case 1021241968:
			{
				return this.consumables;
			}
			
			
			case 1522559511:
			{
				return this.weapons;
			}
			
			
			case 1461670483:
			{
				return this.debug;
			}
			
			
			case 1621328551:
			{
				return this.missions;
			}
			
			
			case 934865761:
			{
				return this.player;
			}
			
			
			default:
			{
				return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
			}
			
		}
	}
	
	
	/// <summary>
	/// Only init can be called this way, and every other hash is passed to the base.
	/// </summary>
	public override   object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs)
	{
		switch (hash)
		{
			case 1169898256:
			{
				// Only element 0 of dynargs is read and cast to Context, so further elements are
				// ignored and a wrong type makes the cast throw.
				this.init(((global::evtedor.Context) (dynargs.__get(0)) ));
				break;
			}
			
			
			default:
			{
				return base.__hx_invokeField(@field, hash, dynargs);
			}
			
		}
		
		// init returns void, so a successful dynamic call gives null.
		return null;
	}
	
	
	/// <summary>
	/// Lists the names in reverse of their declaration order, then lets the base append its own, so
	/// this class's names come first in baseArr.
	/// </summary>
	public override   void __hx_getFields(global::haxe.root.Array baseArr)
	{
		baseArr.push("periodCounters");
		baseArr.push("tutorial");
		baseArr.push("condition");
		baseArr.push("wishes");
		baseArr.push("incomings");
		baseArr.push("timeZone");
		baseArr.push("session");
		baseArr.push("achievements");
		baseArr.push("gifts");
		baseArr.push("offers");
		baseArr.push("resourceExchange");
		baseArr.push("random");
		baseArr.push("energy");
		baseArr.push("consumables");
		baseArr.push("weapons");
		baseArr.push("debug");
		baseArr.push("missions");
		baseArr.push("player");
		// Runs after the pushes above, so any names the base adds follow the module names.
		base.__hx_getFields(baseArr);
	}
	
	}


}
