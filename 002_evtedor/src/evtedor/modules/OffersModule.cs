/*
 * Tracks a player's promotional offers in shared context storage under self/player/offers and
 * reads their definitions from context defs. initializeOffersForSession builds per-type lists of
 * session offer states and an index of definitions by type. triggerOfferEvent then advances
 * counters on those states and picks offers to fire; acceptOffer moves a fired offer into
 * currentOffers and acceptedOffers, and buyOffer or finishOfferByTime retire it, resetting
 * repeatable ones to a fresh state. Session lists must be built before triggering, accepting or
 * resetting, because those paths throw when sessionOffers is absent. A stored locked flag stops
 * only checkCurrentOffers and triggerOfferEvent, and buyPack handles packs through the same
 * storage and resource modules.
 */
using System;

using haxe.lang;

namespace evtedor.modules
{
	/// <summary>
	/// Holds only a context reference; all offer state lives in context.storage, so an instance
	/// carries nothing between calls beyond that reference.
	/// </summary>
	public class OffersModule : haxe.lang.HxObject
	{
		/// <summary>
		/// Leaves context null; __hx_createEmpty uses it, and context must be assigned (for example
		/// through __hx_setField) before any method that reads storage or defs runs.
		/// </summary>
		public OffersModule(haxe.lang.EmptyObject empty)
		{
		}
		
		/// <summary>
		/// Delegates to the static constructor body, which only stores the context.
		/// </summary>
		public OffersModule(evtedor.Context context)
		{
			unchecked
			{
				evtedor.modules.OffersModule.__hx_ctor_evtedor_modules_OffersModule(this, context);
			}
		}
		
		
		/// <summary>
		/// Only assigns the context; no storage is read or written at construction.
		/// </summary>
		public static   void __hx_ctor_evtedor_modules_OffersModule(evtedor.modules.OffersModule __temp_me51, evtedor.Context context)
		{
			unchecked
			{
				__temp_me51.context = context;
			}
		}
		
		
		/// <summary>
		/// Reflective factory that yields an instance with no context set.
		/// </summary>
		public static   object __hx_createEmpty()
		{
			unchecked
			{
				return new evtedor.modules.OffersModule(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ));
			}
		}
		
		
		/// <summary>
		/// Reflective factory; the context is taken from element 0 of arr and cast, so arr must
		/// hold a Context there.
		/// </summary>
		public static   object __hx_create(haxe.root.Array arr)
		{
			unchecked
			{
				return new evtedor.modules.OffersModule(((evtedor.Context) (arr.__get(0)) ));
			}
		}
		
		
		/// <summary>
		/// Shared context giving access to storage, defs and the condition, random, player, gifts
		/// and periodCounters modules used below.
		/// </summary>
		public  evtedor.Context context;
		
		/// <summary>
		/// Rebuilds session offer lists from definitions at session start, creating the offers root
		/// with four empty child objects if it is missing. A definition is skipped when it is
		/// already accepted and not repeatable. Otherwise its id is indexed under its type in
		/// offerDefsByType, and a fresh session state is appended to sessionOffers[type], marked
		/// hasTriggered when the offer is already current. Example: defs a (type shop) and b (type
		/// shop, accepted, not repeatable) give sessionOffers {shop:[a]}.
		/// </summary>
		public virtual   void initializeOffersForSession(double time)
		{
			unchecked
			{
				object o = default(object);
				// A null lookup result means this player has no offers root yet.
				object __temp_expr709 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers"}))) );
				if (( __temp_expr709 != default(object) ))
				{
					o = ((object) (__temp_expr709) );
				}
				else
				{
					o = default(object);
				}
				object state = ((object) (o) );
				if (( state == default(object) ))
				{
					object __temp_holder651;
					object __temp_holder653;
					object __temp_holder655;
					object __temp_holder657;

					__temp_holder651 = default(object);

					__temp_holder653 = default(object);

					__temp_holder655 = default(object);

					__temp_holder657 = default(object);

					__temp_holder651 = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					__temp_holder653 = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					__temp_holder655 = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					__temp_holder657 = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					// The root holds four empty child objects. It is saved at once so that the
					// path-based writes further down have a parent.
					state = ((object) (new haxe.lang.DynamicObject(new int[]{468696094, 1133610096, 1346548557, 1419622043}, new object[]{__temp_holder651, __temp_holder657, __temp_holder655, __temp_holder653}, new int[]{}, new double[]{})) );
					
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers"}), ((object) (state) ));
				}
				
				object sessionOffers = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				object defsByType = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				// acceptedOffers may be null here, and the skip test below allows for that;
				// getCurrentOffers, by contrast, throws when currentOffers is absent.
				object acceptedOffers = this.getAcceptedOffers();
				object currentOffers = ((object) (this.getCurrentOffers()) );
				object offers = ((object) (this.getOfferDefs()) );
				{
					int _g1 = 0;
					// Definitions are walked in the order orderedKeys returns, and that order
					// becomes the order of states inside each type list.
					haxe.root.Array _g = _DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (offers) ));
					while (( _g1 < _g.length ))
					{
						string id = ((string) (global::haxe.lang.Runtime.toString(((object) (_g.__get(_g1)) ))) );
						_g1++;
						// Accepted non-repeatable offers get no session state, so they cannot
						// trigger this session; repeatable ones are rebuilt even when accepted.
						if (( ( ( acceptedOffers != default(object) ) && global::haxe.root.Reflect.hasField(((object) (acceptedOffers) ), ((string) (id) )) ) && (!(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((object) (global::haxe.root.Reflect.field(((object) (offers) ), ((string) (id) ))) ), "repeatable", 468930165, true)))) ))
						{
							continue;
						}
						
						object def = ((object) (global::haxe.root.Reflect.field(((object) (offers) ), ((string) (id) ))) );
						// The type string is the bucket key in both maps, and a bucket is created
						// the first time its type is seen.
						if ((!(global::haxe.root.Reflect.hasField(((object) (defsByType) ), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (def) ), "type", 1292432058, true)) )))) ))
						{
							global::haxe.root.Reflect.setField(((object) (defsByType) ), ((string) (global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (def) ), "type", 1292432058, true)) ))) ), ((object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
						}
						
						object defObject = ((object) (global::haxe.root.Reflect.field(((object) (defsByType) ), ((string) (global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (def) ), "type", 1292432058, true)) ))) ))) );
						global::haxe.root.Reflect.setField(((object) (defObject) ), ((string) (id) ), ((object) (def) ));
						if ((!(global::haxe.root.Reflect.hasField(((object) (sessionOffers) ), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (def) ), "type", 1292432058, true)) )))) ))
						{
							haxe.root.Array typedArray = new haxe.root.Array();
							global::haxe.root.Reflect.setField(((object) (sessionOffers) ), ((string) (global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (def) ), "type", 1292432058, true)) ))) ), ((object) (typedArray) ));
						}
						
						// Each listed offer starts from a fresh state with eventCount 0, so
						// trigger counters do not carry over between sessions.
						object sessionOffer = ((object) (this.createNewSessionOfferState(((string) (id) ))) );
						// An offer that is already current is flagged as triggered, so
						// triggerOfferEvent skips it instead of firing it again.
						if (global::haxe.root.Reflect.hasField(((object) (currentOffers) ), ((string) (id) )))
						{
							global::haxe.lang.Runtime.setField(((object) (sessionOffer) ), ((string) ("hasTriggered") ), ((int) (1771786461) ), ((object) (true) ));
						}
						
						((haxe.root.Array) (global::haxe.root.Reflect.field(((object) (sessionOffers) ), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (def) ), "type", 1292432058, true)) )))) ).push(((object) (sessionOffer) ));
					}
					
				}
				
				// Both maps are written whole, replacing any earlier session lists and index.
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "sessionOffers"}), ((object) (sessionOffers) ));
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "offerDefsByType"}), ((object) (defsByType) ));
			}
		}
		
		
		/// <summary>
		/// Fresh per-offer session state: defId is offerId, hasTriggered and one further flag are
		/// false, and eventCount is 0; resetSessionOfferState reuses it.
		/// </summary>
		public virtual   object createNewSessionOfferState(string offerId)
		{
			unchecked
			{
				return ((object) (new haxe.lang.DynamicObject(new int[]{1461859584, 1712863787, 1771786461}, new object[]{offerId, false, false}, new int[]{1186877013}, new double[]{((double) (0) )})) );
			}
		}
		
		
		/// <summary>
		/// Drops current offers whose conditions no longer hold at time. Counters are not checked
		/// and progress checking is off, so only the plain conditions and the definition's time
		/// window decide. Does nothing while offers are locked and throws when currentOffers is
		/// absent.
		/// </summary>
		public virtual   void checkCurrentOffers(double time)
		{
			unchecked
			{
				if (this.isOffersLocked())
				{
					return;
				}
				
				object o = default(object);
				object __temp_expr711 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "currentOffers"}))) );
				if (( __temp_expr711 != default(object) ))
				{
					o = ((object) (__temp_expr711) );
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:69: characters 28-88)");
				}
				
				object currentOffers = ((object) (o) );
				{
					int _g1 = 0;
					// The field names are collected into an array before the loop, so deleting
					// entries inside it does not change the list being walked.
					haxe.root.Array _g = global::haxe.root.Reflect.fields(((object) (currentOffers) ));
					while (( _g1 < _g.length ))
					{
						string id = global::haxe.lang.Runtime.toString(((object) (_g.__get(_g1)) ));
						_g1++;
						// checkOffer also raises eventCount by one on a state that passes, writing
						// through the object it is handed.
						if ((!(this.checkOffer(((double) (time) ), ((object) (global::haxe.root.Reflect.field(((object) (currentOffers) ), ((string) (id) ))) ), ((bool) (false) ), ((bool) (false) ))) ))
						{
							// The delete removes only this offer from currentOffers; its
							// acceptedOffers entry stays.
							this.context.storage._delete(new haxe.root.Array(new object[]{"self", "player", "offers", "currentOffers", id}));
						}
						
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Decides whether one offer state may fire, using the definition found in defs.offers
		/// under the state's defId. The candidate count is eventCount + 1. Each condition id is
		/// resolved in defs.offerConditions and checked by the condition module. With checkCounter
		/// set, a failed counter condition stores the candidate count and returns false. Passing
		/// also stores it. Example: eventCount 2 gives candidate 3, which is stored unless a plain
		/// condition or the time window rejects the state.
		/// </summary>
		public virtual   bool checkOffer(double time, object offerState, bool checkCounter, bool checkProgress)
		{
			unchecked
			{
				object defs = default(object);
				object __temp_expr713 = ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"offers"}))) );
				defs = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr713) ), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (offerState) ), "defId", 1461859584, true)) )))) );
				object def = ((object) (defs) );
				haxe.root.Array offerConditions = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(((object) (def) ), "conditions", 825785976, true)) );
				int currentEventCount = ((int) (global::haxe.lang.Runtime.getField_f(((object) (offerState) ), "eventCount", 1186877013, true)) ) + 1;
				{
					int _g = 0;
					while (( _g < offerConditions.length ))
					{
						string condition = ((string) (global::haxe.lang.Runtime.toString(((object) (offerConditions.__get(_g)) ))) );
						_g++;
						object defs1 = default(object);
						object __temp_expr716 = ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"offerConditions"}))) );
						defs1 = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr716) ), ((string) (condition) ))) );
						object conditionDef = ((object) (defs1) );
						// A plain condition failure returns before eventCount is touched, so such
						// events do not count.
						if ((!(((bool) (this.context.modules.condition.checkCondition(((double) (time) ), ((object) (conditionDef) ), ((bool) (checkProgress) ))) )) ))
						{
							return false;
						}
						
						// Counter conditions are tested against the candidate count; storing it
						// before returning false means the next event sees one more.
						if (( checkCounter && (!(((bool) (this.context.modules.condition.checkCounterCondition(((object) (conditionDef) ), currentEventCount)) ))) ))
						{
							global::haxe.lang.Runtime.setField_f(((object) (offerState) ), ((string) ("eventCount") ), ((int) (1186877013) ), ((double) (currentEventCount) ));
							return false;
						}
						
					}
					
				}
				
				// The date window applies only when both startTime and endTime are positive; if
				// either is zero or negative, the window is ignored.
				if (( ( global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(((object) (def) ), "startTime", 99632527, true)) ), ((object) (0) )) > 0 ) && ( global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(((object) (def) ), "endTime", 790726024, true)) ), ((object) (0) )) > 0 ) ))
				{
					// Rejects time before startTime or after endTime, and the bounds count as
					// inside. Example: start 100 and end 200 accept 100 and 200 but reject 99 and
					// 201.
					if (( ( global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(((object) (def) ), "startTime", 99632527, true)) ), ((object) (time) )) > 0 ) || ( global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(((object) (def) ), "endTime", 790726024, true)) ), ((object) (time) )) < 0 ) ))
					{
						return false;
					}
					
				}
				
				global::haxe.lang.Runtime.setField_f(((object) (offerState) ), ((string) ("eventCount") ), ((int) (1186877013) ), ((double) (currentEventCount) ));
				return true;
			}
		}
		
		
		/// <summary>
		/// Handles one event of offerType and returns the defIds that fire, which may be none.
		/// Every untriggered, still eligible state of that type is checked with counters and
		/// progress on. One passing offer is chosen by weighted random, and every other passing
		/// offer whose definition has notIgnorable fires as well. Fired offers are marked
		/// hasTriggered and the type's list is saved back. Returns empty when locked or when the
		/// type has no list, and throws when the session roots are missing.
		/// </summary>
		public virtual   haxe.root.Array triggerOfferEvent(double time, string offerType)
		{
			unchecked
			{
				haxe.root.Array triggeredOffers = new haxe.root.Array();
				// While locked, offers neither fire nor advance their counters.
				if (this.isOffersLocked())
				{
					return triggeredOffers;
				}
				
				object sessionOffers = default(object);
				object __temp_expr717 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "sessionOffers"}))) );
				if (( __temp_expr717 != default(object) ))
				{
					sessionOffers = ((object) (__temp_expr717) );
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:108: characters 28-88)");
				}
				
				object defsByType = default(object);
				object __temp_expr718 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "offerDefsByType"}))) );
				if (( __temp_expr718 != default(object) ))
				{
					defsByType = ((object) (__temp_expr718) );
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:109: characters 30-92)");
				}
				
				// A type with no list in sessionOffers yields no triggers, but both storage roots
				// must still exist or the reads above throw.
				if ((!(global::haxe.root.Reflect.hasField(((object) (sessionOffers) ), ((string) (offerType) ))) ))
				{
					return triggeredOffers;
				}
				
				object acceptedOffers = this.getAcceptedOffers();
				haxe.root.Array activeTriggers = new haxe.root.Array();
				haxe.root.Array activeSessionOffers = new haxe.root.Array();
				haxe.root.Array offers = default(haxe.root.Array);
				object __temp_expr719 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "sessionOffers", offerType}))) );
				if (( __temp_expr719 != default(object) ))
				{
					offers = ((haxe.root.Array) (__temp_expr719) );
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:118: characters 27-98)");
				}
				
				// Works on a copy of the stored list; edits to its elements persist only through
				// the final write of this copy.
				haxe.root.Array oldOffersData = ((haxe.root.Array) (elravan.core.CopyObject.copyObjectDynamic(offers)) );
				{
					int _g = 0;
					haxe.root.Array _g1 = ((haxe.root.Array) (oldOffersData) );
					while (( _g < _g1.length ))
					{
						object state = ((object) (_g1.__get(_g)) );
						_g++;
						// States already triggered this session are not re-evaluated, and their
						// counters stay as they are.
						if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((object) (state) ), "hasTriggered", 1771786461, true)))
						{
							continue;
						}
						
						object defs = default(object);
						object __temp_expr720 = ((object) (global::haxe.root.Reflect.field(((object) (defsByType) ), ((string) (offerType) ))) );
						defs = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr720) ), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (state) ), "defId", 1461859584, true)) )))) );
						// def is a fresh copy for each state, so every entry in activeTriggers is
						// its own object, and the indexOf lookup below matches by reference
						// against these distinct copies.
						object def = ((object) (elravan.core.CopyObject.copyObjectDynamic(((object) (defs) ))) );
						// Accepted non-repeatable offers are passed over.
						if (( ( acceptedOffers != default(object) ) && global::haxe.root.Reflect.hasField(((object) (acceptedOffers) ), ((string) (global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (state) ), "defId", 1461859584, true)) ))) )) && (!(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((object) (def) ), "repeatable", 468930165, true)))) ))
						{
							continue;
						}
						
						bool offerDataExists = false;
						object __temp_expr721 = ((object) (global::haxe.root.Reflect.field(((object) (defsByType) ), ((string) (offerType) ))) );
						offerDataExists = ((bool) (global::haxe.root.Reflect.hasField(((object) (__temp_expr721) ), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (state) ), "defId", 1461859584, true)) )))) );
						// A state whose defId is missing from the type index ends the whole call.
						// The list is still empty at that point and nothing is written back, so
						// counter changes already made to earlier states in this call are not
						// saved.
						if ((!(offerDataExists) ))
						{
							return triggeredOffers;
						}
						
						// checkOffer runs on a further copy, so the saved state takes its counter
						// from the explicit assignments below, not from checkOffer's own write.
						object oldOfferDataObject = ((object) (elravan.core.CopyObject.copyObjectDynamic(((object) (state) ))) );
						if (((bool) (this.checkOffer(((double) (time) ), ((object) (oldOfferDataObject) ), ((bool) (true) ), ((bool) (true) ))) ))
						{
							((haxe.root.Array) (activeTriggers) ).push(((object) (def) ));
							((haxe.root.Array) (activeSessionOffers) ).push(((object) (oldOfferDataObject) ));
							// A passing offer restarts its count at 0, whether or not it is the
							// one picked.
							global::haxe.lang.Runtime.setField_f(((object) (state) ), ((string) ("eventCount") ), ((int) (1186877013) ), ((double) (0) ));
						}
						else
						{
							// A failing offer keeps the count checkOffer left on the copy: one
							// higher after a counter failure, unchanged after a plain condition or
							// time-window failure. Example: count 4 with an unmet counter
							// condition is saved as 5.
							global::haxe.lang.Runtime.setField_f(((object) (state) ), ((string) ("eventCount") ), ((int) (1186877013) ), ((double) (((int) (global::haxe.lang.Runtime.getField_f(((object) (oldOfferDataObject) ), "eventCount", 1186877013, true)) )) ));
						}
						
					}
					
				}
				
				// With no passing offers nothing fires, but the updated counters are still saved
				// below.
				if (( ((haxe.root.Array) (activeTriggers) ).length > 0 ))
				{
					RandomModule random = this.context.modules.random;
					haxe.root.Array arr = ((haxe.root.Array) (activeTriggers) );
					// The weight function object is created once, cached in a static field and
					// reused on later calls.
					evtedor.modules.OffersModule_triggerOfferEvent_148__Fun fn = null;
					if (( evtedor.modules.OffersModule_triggerOfferEvent_148__Fun.__hx_current != null ))
					{
						fn = evtedor.modules.OffersModule_triggerOfferEvent_148__Fun.__hx_current;
					}
					else
					{
						fn = new evtedor.modules.OffersModule_triggerOfferEvent_148__Fun();
						evtedor.modules.OffersModule_triggerOfferEvent_148__Fun.__hx_current = fn;
					}

					object randomTrigger = random.weightedRandom(arr, fn);
					// activeTriggers and activeSessionOffers are filled in step, so the chosen
					// definition's index gives its matching state copy.
					object selectedOfferData = ((object) (activeSessionOffers.__get(((haxe.root.Array) (activeTriggers) ).indexOf(((object) (randomTrigger) ), default(global::haxe.lang.Null<int>)))) );
					// selectedOfferData is a copy separate from oldOffersData, so this flag alone
					// is not saved; the loop below marks the saved elements that share its defId.
					global::haxe.lang.Runtime.setField(((object) (selectedOfferData) ), ((string) ("hasTriggered") ), ((int) (1771786461) ), ((object) (true) ));
					((haxe.root.Array) (triggeredOffers) ).push(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (selectedOfferData) ), "defId", 1461859584, true)) )));
					{
						// Marks every saved state carrying the chosen defId; if a list holds the
						// same defId twice, both are marked.
						int _g2 = 0;
						haxe.root.Array _g3 = ((haxe.root.Array) (oldOffersData) );
						while (( _g2 < _g3.length ))
						{
							object value = ((object) (_g3.__get(_g2)) );
							_g2++;
							if (string.Equals(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (value) ), "defId", 1461859584, true)) )), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (selectedOfferData) ), "defId", 1461859584, true)) ))))
							{
								global::haxe.lang.Runtime.setField(((object) (value) ), ((string) ("hasTriggered") ), ((int) (1771786461) ), ((object) (true) ));
							}
							
						}
						
					}
					
					{
						// Each other passing offer whose definition has notIgnorable fires too, in
						// list order after the chosen one. Example: A is picked, B and C pass, and
						// only C is notIgnorable, so the result is [A, C].
						int _g2 = 0;
						int _g3 = activeSessionOffers.length;
						while (( _g2 < _g3 ))
						{
							int i = _g2++;
							// Comparing defIds keeps the already chosen offer from being added a
							// second time.
							if (( global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(((object) (activeTriggers.__get(i)) ), "notIgnorable", 276786042, true)) )) && (!(string.Equals(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (selectedOfferData) ), "defId", 1461859584, true)) )), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (activeSessionOffers.__get(i)) ), "defId", 1461859584, true)) ))))) ))
							{
								((haxe.root.Array) (triggeredOffers) ).push(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (activeSessionOffers.__get(i)) ), "defId", 1461859584, true)) )));
								// As with the chosen offer, this flag lands on a copy; the inner
								// loop marks the saved states with the same defId.
								global::haxe.lang.Runtime.setField(((object) (activeSessionOffers.__get(i)) ), ((string) ("hasTriggered") ), ((int) (1771786461) ), ((object) (true) ));
								{
									int _g4 = 0;
									haxe.root.Array _g5 = ((haxe.root.Array) (oldOffersData) );
									while (( _g4 < _g5.length ))
									{
										object value1 = ((object) (_g5.__get(_g4)) );
										_g4++;
										if (string.Equals(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (value1) ), "defId", 1461859584, true)) )), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (activeSessionOffers.__get(i)) ), "defId", 1461859584, true)) ))))
										{
											global::haxe.lang.Runtime.setField(((object) (value1) ), ((string) ("hasTriggered") ), ((int) (1771786461) ), ((object) (true) ));
										}
										
									}
									
								}
								
							}
							
						}
						
					}
					
				}
				
				// The whole updated copy replaces the type's stored list, saving both the counters
				// and the hasTriggered flags.
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "sessionOffers", offerType}), ((object) (oldOffersData) ));
				return triggeredOffers;
			}
		}
		
		
		/// <summary>
		/// Returns true when any product of any current offer has an id equal to itemId. It walks
		/// currentOffers, then each offer's products, then each product's definition in
		/// defs.offerProducts. Throws when currentOffers is absent and returns false when no offer
		/// is current.
		/// </summary>
		public virtual   bool checkUniqueItem(string itemId)
		{
			unchecked
			{
				object __temp_expr723 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "currentOffers"}))) );
				if (( __temp_expr723 == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:183: characters 28-88)");
				}
				
				object currentOffers = ((object) (__temp_expr723) );
				{
					int _g1 = 0;
					haxe.root.Array _g = global::haxe.root.Reflect.fields(((object) (currentOffers) ));
					while (( _g1 < _g.length ))
					{
						string offer = global::haxe.lang.Runtime.toString(((object) (_g.__get(_g1)) ));
						_g1++;
						object __temp_expr724 = ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"offers"}))) );
						object defs = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr724) ), ((string) (offer) ))) );
						object def = ((object) (defs) );
						{
							int _g2 = 0;
							haxe.root.Array _g3 = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(((object) (def) ), "products", 1307662948, true)) );
							while (( _g2 < _g3.length ))
							{
								string product = ((string) (global::haxe.lang.Runtime.toString(((object) (_g3.__get(_g2)) ))) );
								_g2++;
								object __temp_expr725 = ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"offerProducts"}))) );
								object defs1 = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr725) ), ((string) (product) ))) );
								object productDef = ((object) (defs1) );
								if (string.Equals(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (productDef) ), "id", 23515, true)) )), itemId))
								{
									return true;
								}
								
							}
							
						}
						
					}
					
				}
				
				return false;
			}
		}
		
		
		/// <summary>
		/// Moves a fired session offer into currentOffers and acceptedOffers. An offer that is
		/// already current returns silently. A non-repeatable offer already accepted, an unknown
		/// offer or one not yet triggered throws. The end time comes from duration when positive,
		/// else from the definition's endTime when positive, else it is left out. Example: time
		/// 1000 and duration 3600 give endTime 4600.
		/// </summary>
		public virtual   void acceptOffer(double time, string offerId)
		{
			unchecked
			{
				object def = default(object);
				object __temp_expr726 = ((object) (this.getOfferDefs()) );
				def = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr726) ), ((string) (offerId) ))) );
				object offerDef = ((object) (def) );
				object currentOffers = ((object) (this.getCurrentOffers()) );
				// This early return comes before the repeatable and trigger checks, so accepting a
				// current offer again never throws.
				if ((( currentOffers != default(object) ) && global::haxe.root.Reflect.hasField(((object) (currentOffers) ), ((string) (offerId) )) ))
				{
					return;
				}
				
				object acceptedOffers = ((object) (this.getAcceptedOffers()) );
				// acceptedOffers is created on first acceptance so the checks and writes below
				// have a parent object.
				if (( acceptedOffers == default(object) ))
				{
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "acceptedOffers"}), ((object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
					acceptedOffers = ((object) (this.getAcceptedOffers()) );
				}
				
				if (( (!(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((object) (offerDef) ), "repeatable", 468930165, true)))) && global::haxe.root.Reflect.hasField(((object) (acceptedOffers) ), ((string) (offerId) )) ))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("offer with ID [", offerId), "] is already accepted"));
				}
				
				// findSessionOffer returns a copy, so the end time added below goes only to the
				// stored current and accepted entries, not to the session list.
				object currentOffer = ((object) (this.findSessionOffer(((string) (offerId) ))) );
				if (( currentOffer == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("offer with ID [", offerId), "] is not found"));
				}
				
				if ((!(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((object) (currentOffer) ), "hasTriggered", 1771786461, true)))))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("attempted to accept not triggered state [", offerId), "]"));
				}
				
				// Without either positive value the entry has no endTime; finishOfferByTime then
				// treats it as expired, while buyOffer treats it as never expiring.
				if (( global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(((object) (offerDef) ), "duration", 344854356, true)) )) ), ((object) (0) )) > 0 ))
				{
					global::haxe.lang.Runtime.setField(((object) (currentOffer) ), ((string) ("endTime") ), ((int) (790726024) ), ((object) ((time + ((int) (global::haxe.lang.Runtime.getField_f(((object) (offerDef) ), "duration", 344854356, true)) ))) ));
				}
				else if (( global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(((object) (offerDef) ), "endTime", 790726024, true)) ), ((object) (0) )) > 0 ))
				{
					global::haxe.lang.Runtime.setField(((object) (currentOffer) ), ((string) ("endTime") ), ((int) (790726024) ), ((object) (global::haxe.lang.Runtime.getField_f(((object) (offerDef) ), "endTime", 790726024, true)) ));
				}
				
				// The acceptedOffers entry outlives the current one, and it is what the
				// non-repeatable checks here, in initializeOffersForSession and in
				// triggerOfferEvent test.
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "acceptedOffers", offerId}), ((object) (currentOffer) ));
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "currentOffers", offerId}), ((object) (currentOffer) ));
			}
		}
		
		
		/// <summary>
		/// Removes a current offer whose time is up: its endTime is at or before time, or it has no
		/// endTime at all. Repeatable offers also get a fresh session state so they can fire again.
		/// Ids that are not current do nothing, acceptedOffers is left unchanged, and the method
		/// throws when currentOffers is absent.
		/// </summary>
		public virtual   void finishOfferByTime(double time, string offerId)
		{
			unchecked
			{
				object currentOffers = ((object) (this.getCurrentOffers()) );
				if (global::haxe.root.Reflect.hasField(((object) (currentOffers) ), ((string) (offerId) )))
				{
					object currentOffer = ((object) (global::haxe.root.Reflect.field(((object) (currentOffers) ), ((string) (offerId) ))) );
					bool timeExpired = false;
					if (global::haxe.root.Reflect.hasField(((object) (currentOffer) ), ((string) ("endTime") )))
					{
						double temp = default(double);
						if (global::haxe.root.Reflect.hasField(((object) (currentOffer) ), "endTime"))
						{
							temp = ((double) (global::haxe.lang.Runtime.toDouble(((object) (global::haxe.lang.Runtime.getField(((object) (currentOffer) ), "endTime", 790726024, true)) ))) );
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Field \"endTime\" is missing");
						}
						
						// Uses <=, while buyOffer rejects only endTime < time, so at time equal to
						// endTime an offer can still be bought but this method removes it.
						// Example: with endTime 4600, finishing at 4600 removes it and buying at
						// 4600 succeeds.
						timeExpired = ((bool) (( ((double) (temp) ) <= time )) );
					}
					else
					{
						timeExpired = true;
					}
					
					if (timeExpired)
					{
						this.context.storage._delete(new haxe.root.Array(new object[]{"self", "player", "offers", "currentOffers", offerId}));
						object defs = default(object);
						object __temp_expr727 = ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"offers"}))) );
						defs = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr727) ), ((string) (offerId) ))) );
						object offerDef = ((object) (defs) );
						// A repeatable offer is reset under its definition's type, so its session
						// state becomes untriggered with a zero count.
						if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((object) (offerDef) ), "repeatable", 468930165, true)))
						{
							this.resetSessionOfferState(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (offerDef) ), "type", 1292432058, true)) )), ((string) (offerId) ));
						}
						
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Searches every type list in sessionOffers for a state whose defId equals offerId and
		/// returns a copy of the first match, or null if there is none. Types are walked in
		/// Reflect.fields order, and the method throws when sessionOffers is absent.
		/// </summary>
		public virtual   object findSessionOffer(string offerId)
		{
			unchecked
			{
				object __temp_expr728 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "sessionOffers"}))) );
				if (( __temp_expr728 == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:247: characters 28-88)");
				}
				
				object sessionOffers = ((object) (__temp_expr728) );
				{
					int _g1 = 0;
					haxe.root.Array _g = global::haxe.root.Reflect.fields(((object) (sessionOffers) ));
					while (( _g1 < _g.length ))
					{
						string offerType = global::haxe.lang.Runtime.toString(((object) (_g.__get(_g1)) ));
						_g1++;
						haxe.root.Array offerTypeArray = ((haxe.root.Array) (global::haxe.root.Reflect.field(((object) (sessionOffers) ), ((string) (offerType) ))) );
						{
							int _g11 = 0;
							haxe.root.Array _g2 = ((haxe.root.Array) (offerTypeArray) );
							while (( _g11 < _g2.length ))
							{
								object offer = ((object) (_g2.__get(_g11)) );
								_g11++;
								if (string.Equals(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (offer) ), "defId", 1461859584, true)) )), offerId))
								{
									// Callers get a copy, so they can change the result without
									// altering the stored list.
									object foundSessionOffer = ((object) (elravan.core.CopyObject.copyObjectDynamic(((object) (offer) ))) );
									return ((object) (foundSessionOffer) );
								}
								
							}
							
						}
						
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Completes the purchase of a current offer. It fails when the offer is not current, when
		/// its endTime has passed, or when a video offer's periodCounters.decrease for OfferVideoAd
		/// returns false. The price is then spent and each product is granted through gifts with
		/// its type, id and amount. Finally acceptedOffers[offerId].bought is set, the offer leaves
		/// currentOffers, and a repeatable offer is reset.
		/// </summary>
		public virtual   void buyOffer(double time, string offerId)
		{
			unchecked
			{
				object currentOffers = ((object) (this.getCurrentOffers()) );
				if ((!(global::haxe.root.Reflect.hasField(((object) (currentOffers) ), ((string) (offerId) ))) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Error: doesn't exist offer to buy it");
				}
				
				object currentOffer = ((object) (global::haxe.root.Reflect.field(((object) (currentOffers) ), ((string) (offerId) ))) );
				bool timeExpired = false;
				// An absent endTime means the offer never expires here, unlike in
				// finishOfferByTime.
				if (( global::haxe.lang.Runtime.getField(((object) (currentOffer) ), "endTime", 790726024, true) != default(object) ))
				{
					double temp = default(double);
					if (global::haxe.root.Reflect.hasField(((object) (currentOffer) ), "endTime"))
					{
						temp = ((double) (global::haxe.lang.Runtime.toDouble(((object) (global::haxe.lang.Runtime.getField(((object) (currentOffer) ), "endTime", 790726024, true)) ))) );
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"endTime\" is missing");
					}
					
					timeExpired = ((bool) (( ((double) (temp) ) < time )) );
				}
				else
				{
					timeExpired = false;
				}
				
				if (timeExpired)
				{
					throw global::haxe.lang.HaxeException.wrap("Error: offer time expired");
				}
				
				object defs = default(object);
				object __temp_expr730 = ((object) (this.getOfferDefs()) );
				defs = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr730) ), ((string) (offerId) ))) );
				object offerDef = ((object) (defs) );
				// The period counter is decreased only for video offers and only after the
				// existence and expiry checks have passed.
				if (( ((bool) (global::haxe.lang.Runtime.toBool(((object) (global::haxe.lang.Runtime.getField(((object) (offerDef) ), "isVideoOffer", 1528908715, true)) ))) ) && (!(((bool) (this.context.modules.periodCounters.decrease(((double) (time) ), ((string) ("OfferVideoAd") ))) )) ) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Error: cant apply video offer (not available)");
				}
				
				// Spending and granting come before any storage change, so an exception from
				// either leaves the offer in currentOffers and not marked bought.
				this.context.modules.player.spendResources(global::haxe.lang.Runtime.getField(((object) (offerDef) ), "price", 1217089161, true), ResourceChangeReason.Offer(((string) (offerId) )), ((object) (true) ));
				{
					int _g = 0;
					haxe.root.Array _g1 = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(((object) (offerDef) ), "products", 1307662948, true)) );
					while (( _g < _g1.length ))
					{
						string product = ((string) (global::haxe.lang.Runtime.toString(((object) (_g1.__get(_g)) ))) );
						_g++;
						object __temp_expr731 = ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"offerProducts"}))) );
						object defs1 = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr731) ), ((string) (product) ))) );
						object productDef = ((object) (defs1) );
						this.context.modules.gifts.collectProduct(((double) (time) ), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (productDef) ), "type", 1292432058, true)) )), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (productDef) ), "id", 23515, true)) )), ((int) (global::haxe.lang.Runtime.getField_f(((object) (productDef) ), "amount", 1426264536, true)) ), ResourceChangeReason.Offer(((string) (product) )));
					}
					
				}
				
				// The write goes under acceptedOffers[offerId], the entry acceptOffer stored.
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "acceptedOffers", offerId, "bought"}), ((object) (true) ));
				this.context.storage._delete(new haxe.root.Array(new object[]{"self", "player", "offers", "currentOffers", offerId}));
				// Resetting gives a repeatable offer a fresh, untriggered session state so it can
				// fire again.
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((object) (offerDef) ), "repeatable", 468930165, true)))
				{
					this.resetSessionOfferState(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (offerDef) ), "type", 1292432058, true)) )), ((string) (offerId) ));
				}
				
			}
		}
		
		
		/// <summary>
		/// Replaces the first session state for offerId in the offerType list with a fresh one
		/// appended at the end, then writes the whole sessionOffers map back. Nothing is stored
		/// when the type or the id is absent. Example: [a, b, c] with b reset becomes [a, c, b'],
		/// where b' is untriggered with count 0.
		/// </summary>
		public virtual   void resetSessionOfferState(string offerType, string offerId)
		{
			unchecked
			{
				object __temp_expr732 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "sessionOffers"}))) );
				if (( __temp_expr732 == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:285: characters 39-99)");
				}
				
				// A copy is edited, so storage changes only through the single write below.
				object sessionOffers = ((object) (elravan.core.CopyObject.copyObjectDynamic(((object) (__temp_expr732) ))) );
				if ((!(global::haxe.root.Reflect.hasField(((object) (sessionOffers) ), ((string) (offerType) ))) ))
				{
					return;
				}
				
				{
					int _g = 0;
					haxe.root.Array _g1 = ((haxe.root.Array) (global::haxe.root.Reflect.field(((object) (sessionOffers) ), ((string) (offerType) ))) );
					while (( _g < _g1.length ))
					{
						object offer = ((object) (_g1.__get(_g)) );
						_g++;
						// Only the first match is replaced, and the return right after keeps the
						// loop from running over the shortened list.
						if (string.Equals(global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (offer) ), "defId", 1461859584, true)) )), offerId))
						{
							((haxe.root.Array) (global::haxe.root.Reflect.field(((object) (sessionOffers) ), ((string) (offerType) ))) ).remove(((object) (offer) ));
							((haxe.root.Array) (global::haxe.root.Reflect.field(((object) (sessionOffers) ), ((string) (offerType) ))) ).push(((object) (this.createNewSessionOfferState(((string) (offerId) ))) ));
							this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "sessionOffers"}), ((object) (sessionOffers) ));
							return;
						}
						
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Throws when currentOffers is absent, so callers can use the result without a null test.
		/// </summary>
		public virtual   object getCurrentOffers()
		{
			unchecked
			{
				object __temp_expr733 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "currentOffers"}))) );
				if (( __temp_expr733 == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:302: characters 20-80)");
				}
				
				return __temp_expr733;
			}
		}
		
		
		/// <summary>
		/// Unlike getCurrentOffers, returns null when nothing has been accepted yet, so callers
		/// must test for null.
		/// </summary>
		public virtual   object getAcceptedOffers()
		{
			unchecked
			{
				if ((( this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "acceptedOffers"})) == default(object) ) ))
				{
					return default(object);
				}
				
				object __temp_expr734 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "acceptedOffers"}))) );
				if (( __temp_expr734 == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:308: characters 20-81)");
				}
				
				return __temp_expr734;
			}
		}
		
		
		/// <summary>
		/// Returns defs.offers as stored, without copying; callers read definitions from it by id.
		/// </summary>
		public virtual   object getOfferDefs()
		{
			unchecked
			{
				return ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"offers"}))) );
			}
		}
		
		
		/// <summary>
		/// Buys a pack from defs.packs: spends its price, grants each product from
		/// defs.offerProducts, then counts the purchase in self/boughtPacks. A pack with reusable
		/// set is skipped silently once it appears in boughtPacks, while other packs can be bought
		/// repeatedly. If boughtPacks is missing, the count update throws after resources and
		/// products have already been handed out.
		/// </summary>
		public virtual   void buyPack(double time, string packId)
		{
			unchecked
			{
				object defs = default(object);
				object __temp_expr735 = ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"packs"}))) );
				defs = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr735) ), ((string) (packId) ))) );
				object packDef = ((object) (defs) );
				bool alreadyBought = false;
				// boughtPacks is read here only for reusable packs; for others it is first
				// required by the count update below.
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((object) (packDef) ), "reusable", 531433195, true)))
				{
					object boughtPacks = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "boughtPacks"}))) );
					if (( boughtPacks == default(object) ))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:317: characters 31-75)");
					}
					
					alreadyBought = global::haxe.root.Reflect.hasField(((object) (boughtPacks) ), ((string) (packId) ));
				}
				else
				{
					alreadyBought = false;
				}
				
				if (alreadyBought)
				{
					return;
				}
				
				this.context.modules.player.spendResources(global::haxe.lang.Runtime.getField(((object) (packDef) ), "price", 1217089161, true), ResourceChangeReason.Pack(((string) (packId) )), default(object));
				{
					int _g = 0;
					haxe.root.Array _g1 = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(((object) (packDef) ), "products", 1307662948, true)) );
					while (( _g < _g1.length ))
					{
						string product = ((string) (global::haxe.lang.Runtime.toString(((object) (_g1.__get(_g)) ))) );
						_g++;
						object __temp_expr736 = ((object) (this.context.defs._get(new haxe.root.Array(new object[]{"offerProducts"}))) );
						object defs1 = ((object) (global::haxe.root.Reflect.field(((object) (__temp_expr736) ), ((string) (product) ))) );
						object productDef = ((object) (defs1) );
						this.context.modules.gifts.collectProduct(((double) (time) ), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (productDef) ), "type", 1292432058, true)) )), global::haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(((object) (productDef) ), "id", 23515, true)) )), ((int) (global::haxe.lang.Runtime.getField_f(((object) (productDef) ), "amount", 1426264536, true)) ), ResourceChangeReason.Pack(((string) (product) )));
					}
					
				}
				
				// The first purchase stores 1 and later ones add one, so a stored 2 becomes 3.
				bool exists = false;
				object __temp_expr738 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "boughtPacks"}))) );
				if (( __temp_expr738 == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:326: characters 12-56)");
				}
				
				exists = ((bool) (global::haxe.root.Reflect.hasField(((object) (__temp_expr738) ), ((string) (packId) ))) );
				if ((!(exists) ))
				{
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "boughtPacks", packId}), ((object) (1) ));
				}
				else
				{
					object storedCount = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "boughtPacks", packId}))) );
					if (( storedCount == default(object) ))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/OffersModule.hx:332: characters 24-76)");
					}
					
					int count = global::haxe.lang.Runtime.toInt(storedCount);
					this.context.storage._set(new haxe.root.Array(new object[]{"self", "boughtPacks", packId}), ((object) (( count + 1 )) ));
				}
				
			}
		}
		
		
		/// <summary>
		/// Sets the flag read by isOffersLocked; only checkCurrentOffers and triggerOfferEvent
		/// consult it.
		/// </summary>
		public virtual   void lockOffers()
		{
			unchecked
			{
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "locked"}), ((object) (true) ));
			}
		}
		
		
		public virtual   void unlockOffers()
		{
			unchecked
			{
				this.context.storage._set(new haxe.root.Array(new object[]{"self", "player", "offers", "locked"}), ((object) (false) ));
			}
		}
		
		
		/// <summary>
		/// An absent flag counts as unlocked, so offers work before lockOffers or unlockOffers has
		/// ever been called.
		/// </summary>
		public virtual   bool isOffersLocked()
		{
			unchecked
			{
				bool __temp_stmt1810 = default(bool);
				object __temp_expr739 = ((object) (this.context.storage._get(new haxe.root.Array(new object[]{"self", "player", "offers", "locked"}))) );
				if (( __temp_expr739 != default(object) ))
				{
					__temp_stmt1810 = ((bool) (((bool) (global::haxe.lang.Runtime.toBool(((object) (__temp_expr739) ))) )) );
				}
				else
				{
					__temp_stmt1810 = false;
				}
				
				return ((bool) (__temp_stmt1810) );
			}
		}
		
		
		/// <summary>
		/// Reflective field write by name hash; the only field of its own is context, and
		/// everything else goes to the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 427267567:
					{
						this.context = ((evtedor.Context) (value) );
						return value;
					}
					
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Reflective read by name hash: method names yield Closure objects bound to this instance,
		/// context yields its value, and anything else goes to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1562506955:
					{
						return new haxe.lang.Closure(this, "isOffersLocked", 1562506955);
					}
					
					
					case 384468283:
					{
						return new haxe.lang.Closure(this, "unlockOffers", 384468283);
					}
					
					
					case 719017378:
					{
						return new haxe.lang.Closure(this, "lockOffers", 719017378);
					}
					
					
					case 329244991:
					{
						return new haxe.lang.Closure(this, "buyPack", 329244991);
					}
					
					
					case 346226516:
					{
						return new haxe.lang.Closure(this, "getOfferDefs", 346226516);
					}
					
					
					case 241396564:
					{
						return new haxe.lang.Closure(this, "getAcceptedOffers", 241396564);
					}
					
					
					case 766651898:
					{
						return new haxe.lang.Closure(this, "getCurrentOffers", 766651898);
					}
					
					
					case 12618492:
					{
						return new haxe.lang.Closure(this, "resetSessionOfferState", 12618492);
					}
					
					
					case 137294966:
					{
						return new haxe.lang.Closure(this, "buyOffer", 137294966);
					}
					
					
					case 1676211263:
					{
						return new haxe.lang.Closure(this, "findSessionOffer", 1676211263);
					}
					
					
					case 321773229:
					{
						return new haxe.lang.Closure(this, "finishOfferByTime", 321773229);
					}
					
					
					case 679527796:
					{
						return new haxe.lang.Closure(this, "acceptOffer", 679527796);
					}
					
					
					case 1872381868:
					{
						return new haxe.lang.Closure(this, "checkUniqueItem", 1872381868);
					}
					
					
					case 264277046:
					{
						return new haxe.lang.Closure(this, "triggerOfferEvent", 264277046);
					}
					
					
					case 1025763252:
					{
						return new haxe.lang.Closure(this, "checkOffer", 1025763252);
					}
					
					
					case 1828019848:
					{
						return new haxe.lang.Closure(this, "checkCurrentOffers", 1828019848);
					}
					
					
					case 352537191:
					{
						return new haxe.lang.Closure(this, "createNewSessionOfferState", 352537191);
					}
					
					
					case 1674593012:
					{
						return new haxe.lang.Closure(this, "initializeOffersForSession", 1674593012);
					}
					
					
					case 427267567:
					{
						return this.context;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Reflective call by name hash: arguments are taken from dynargs by position and converted
		/// to the parameter types.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 1562506955:
					{
						return this.isOffersLocked();
					}
					
					
					case 384468283:
					{
						this.unlockOffers();
						break;
					}
					
					
					case 719017378:
					{
						this.lockOffers();
						break;
					}
					
					
					case 329244991:
					{
						this.buyPack(global::haxe.lang.Runtime.toDouble(((object) (dynargs.__get(0)) )), global::haxe.lang.Runtime.toString(((object) (dynargs.__get(1)) )));
						break;
					}
					
					
					case 346226516:
					{
						return this.getOfferDefs();
					}
					
					
					case 241396564:
					{
						return this.getAcceptedOffers();
					}
					
					
					case 766651898:
					{
						return this.getCurrentOffers();
					}
					
					
					case 12618492:
					{
						this.resetSessionOfferState(global::haxe.lang.Runtime.toString(((object) (dynargs.__get(0)) )), global::haxe.lang.Runtime.toString(((object) (dynargs.__get(1)) )));
						break;
					}
					
					
					case 137294966:
					{
						this.buyOffer(global::haxe.lang.Runtime.toDouble(((object) (dynargs.__get(0)) )), global::haxe.lang.Runtime.toString(((object) (dynargs.__get(1)) )));
						break;
					}
					
					
					case 1676211263:
					{
						return this.findSessionOffer(global::haxe.lang.Runtime.toString(((object) (dynargs.__get(0)) )));
					}
					
					
					case 321773229:
					{
						this.finishOfferByTime(global::haxe.lang.Runtime.toDouble(((object) (dynargs.__get(0)) )), global::haxe.lang.Runtime.toString(((object) (dynargs.__get(1)) )));
						break;
					}
					
					
					case 679527796:
					{
						this.acceptOffer(global::haxe.lang.Runtime.toDouble(((object) (dynargs.__get(0)) )), global::haxe.lang.Runtime.toString(((object) (dynargs.__get(1)) )));
						break;
					}
					
					
					case 1872381868:
					{
						return this.checkUniqueItem(global::haxe.lang.Runtime.toString(((object) (dynargs.__get(0)) )));
					}
					
					
					case 264277046:
					{
						return this.triggerOfferEvent(global::haxe.lang.Runtime.toDouble(((object) (dynargs.__get(0)) )), global::haxe.lang.Runtime.toString(((object) (dynargs.__get(1)) )));
					}
					
					
					case 1025763252:
					{
						return this.checkOffer(global::haxe.lang.Runtime.toDouble(((object) (dynargs.__get(0)) )), ((object) (dynargs.__get(1)) ), ((bool) (global::haxe.lang.Runtime.toBool(((object) (dynargs.__get(2)) ))) ), ((bool) (global::haxe.lang.Runtime.toBool(((object) (dynargs.__get(3)) ))) ));
					}
					
					
					case 1828019848:
					{
						this.checkCurrentOffers(global::haxe.lang.Runtime.toDouble(((object) (dynargs.__get(0)) )));
						break;
					}
					
					
					case 352537191:
					{
						return this.createNewSessionOfferState(global::haxe.lang.Runtime.toString(((object) (dynargs.__get(0)) )));
					}
					
					
					case 1674593012:
					{
						this.initializeOffersForSession(global::haxe.lang.Runtime.toDouble(((object) (dynargs.__get(0)) )));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
				}
				
				// Methods without a result break out of the switch and end here, so their
				// reflective call returns null.
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Adds context to the field list, then lets the base class add its own.
		/// </summary>
		public override   void __hx_getFields(haxe.root.Array baseArr)
		{
			unchecked
			{
				baseArr.push("context");

				{
					base.__hx_getFields(baseArr);
				}
			}
		}
	}
}
