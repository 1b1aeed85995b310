/*
 * Tracks tutorial progress in two storage places. self.tutorials is a list of base tutorial ids
 * still in progress, and self.sessionTutorials maps each current step id to an entry holding its
 * baseId and a hasTriggered flag. Steps are defined in defs tutorials, and the conditions they
 * name live in defs tutorialConditions. addTutorialStep, removeTutorialStep and
 * resetSessionTutorial edit these records directly. triggerTutorials moves each session step from
 * waiting to triggered to completed as events of a given type arrive, using checkTutorialCondition
 * for the tests and replaceBaseTutorialStep to keep the base list in line with the chain of steps.
 */
namespace evtedor.modules {
	public class TutorialModule : haxe.lang.HxObject {
		
		public   TutorialModule(haxe.lang.EmptyObject empty) {
		}
		
		
		public   TutorialModule(evtedor.Context context) {
			global::evtedor.modules.TutorialModule.__hx_ctor_evtedor_modules_TutorialModule(this, context);
		}
		
		
		public static   void __hx_ctor_evtedor_modules_TutorialModule(evtedor.modules.TutorialModule __temp_me59, evtedor.Context context) {
			__temp_me59.context = context;
		}
		
		
		public static new object __hx_createEmpty() {
			return new global::evtedor.modules.TutorialModule(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		public static new object __hx_create(global::haxe.root.Array arr) {
			return new global::evtedor.modules.TutorialModule(((global::evtedor.Context) (arr.__get(0)) ));
		}
		
		
		public   evtedor.Context context;
		
		/// <summary>
		/// Starts a step, whose id must be a key of defs tutorials or a HaxeException is thrown.
		/// The step's baseId is added to self.tutorials if it is not there yet. The session entry's
		/// hasTriggered is set to the step's canTriggerByPrev, so such a step skips the start check
		/// in triggerTutorials and waits only for completion. Example: step "t1_2" with baseId "t1"
		/// and canTriggerByPrev true adds "t1" once and stores {baseId "t1", hasTriggered true}
		/// under "t1_2".
		/// </summary>
		public virtual   void addTutorialStep(string tutorialStepId) {
			bool hasStep = global::haxe.root.Reflect.hasField(this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorials"})), tutorialStepId);
			if (!( hasStep )) {
				throw haxe.lang.HaxeException.wrap(((object) (global::haxe.lang.Runtime.concat("tutorials table doesnt have this id", tutorialStepId)) ));
			}
			
			object initialStep = global::haxe.root.Reflect.field(this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorials"})), tutorialStepId);
			global::haxe.root.Array temp = null;
			global::haxe.root.Array storedTutorials = ((global::haxe.root.Array) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorials"}))) );
			if (storedTutorials != null) {
				temp = storedTutorials;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:18: characters 11-53)");
			}
			if (( temp.indexOf(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(initialStep, "baseId", 1428688460, true)), default(object)) < 0 )) {
				global::haxe.root.Array temp1 = null;
				global::haxe.root.Array storedTutorials1 = ((global::haxe.root.Array) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorials"}))) );
				if (storedTutorials1 != null) {
					temp1 = storedTutorials1;
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:20: characters 39-81)");
				}
				global::haxe.root.Array tutorialList = ((global::haxe.root.Array) (elravan.core.CopyObject.copyObjectDynamic(temp1)) );
				tutorialList.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(initialStep, "baseId", 1428688460, true)));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorials"}), ((object) (tutorialList) ));
			}
			
			bool canTriggerByPrev = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(initialStep, "canTriggerByPrev", 1038257554, true));
			string baseId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(initialStep, "baseId", 1428688460, true));
			// Writing under the step id overwrites any entry already there for the same step.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", tutorialStepId}), ((object) (new global::haxe.lang.DynamicObject(new int[]{1428688460, 1771786461}, new object[]{baseId, canTriggerByPrev}, new int[]{}, new double[]{})) ));
		}
		
		
		/// <summary>
		/// Drops the step's base from self.tutorials and deletes its session entry. The base id
		/// comes from the step's definition, not from the session entry, and the null newStepId
		/// means nothing is added in its place.
		/// </summary>
		public virtual   void removeTutorialStep(string tutorialStepId) {
			object currStep = global::haxe.root.Reflect.field(this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorials"})), tutorialStepId);
			this.replaceBaseTutorialStep(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currStep, "baseId", 1428688460, true)), default(string));
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", tutorialStepId}));
		}
		
		
		/// <summary>
		/// Sends a step back to its base step. If the step id has a session entry, that entry is
		/// deleted and a new one is written under its baseId, with baseId and hasTriggered taken
		/// from the base step's definition. An id without an entry changes nothing; a missing
		/// sessionTutorials map, entry or base definition throws. Example: entry "t1_3" with baseId
		/// "t1" becomes an entry "t1" whose hasTriggered equals the canTriggerByPrev of the "t1"
		/// definition.
		/// </summary>
		public virtual   void resetSessionTutorial(string tutorialStepId) {
			object sessionTutorials = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionTutorials"}));
			if (sessionTutorials == null) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:35: characters 11-60)");
			}
			bool hasStep = global::haxe.root.Reflect.hasField(sessionTutorials, tutorialStepId);
			if (hasStep) {
				object step = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", tutorialStepId}));
				if (step == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:37: characters 29-94)");
				}
				string baseId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(step, "baseId", 1428688460, true));
				object defStep = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorials", baseId}));
				if (defStep == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:38: characters 30-76)");
				}
				// Deleting first means that when the step is itself the base step, the fresh entry
				// written next takes its place.
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", tutorialStepId}));
				bool canTriggerByPrev = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(defStep, "canTriggerByPrev", 1038257554, true));
				string defBaseId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defStep, "baseId", 1428688460, true));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", baseId}), ((object) (new global::haxe.lang.DynamicObject(new int[]{1428688460, 1771786461}, new object[]{defBaseId, canTriggerByPrev}, new int[]{}, new double[]{})) ));
			}
			
		}
		
		
		/// <summary>
		/// Rewrites self.tutorials: the first occurrence of lastStepId is removed, and newStepId is
		/// appended unless it is null. Example: ["a","b"] with lastStepId "a" and newStepId "c"
		/// becomes ["b","c"]; if lastStepId is absent, only the append happens.
		/// </summary>
		public virtual   void replaceBaseTutorialStep(string lastStepId, string newStepId) {
			global::haxe.root.Array temp = null;
			global::haxe.root.Array storedTutorials = ((global::haxe.root.Array) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorials"}))) );
			if (storedTutorials != null) {
				temp = storedTutorials;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:45: characters 39-81)");
			}
			global::haxe.root.Array tutorialList = ((global::haxe.root.Array) (elravan.core.CopyObject.copyObjectDynamic(temp)) );
			tutorialList.remove(lastStepId);
			
			if (!( string.Equals(newStepId, default(string)) )) {
				tutorialList.push(newStepId);
			}
			
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorials"}), ((object) (tutorialList) ));
		}
		
		
		/// <summary>
		/// Advances session steps for one event type, visiting entries in the order orderedKeys
		/// gives. An entry not yet triggered starts when type is in its definition's
		/// startTriggerType and the start conditions pass. A triggered entry completes when type is
		/// in completeTriggerType and the completion conditions pass. The branch is chosen once per
		/// key, so one call either starts or completes an entry, never both. Every key must have a
		/// definition in defs tutorials, or a HaxeException is thrown.
		/// </summary>
		public virtual   void triggerTutorials(double time, string type) {
			object tutorials = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionTutorials"}));
			if (tutorials == null) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:53: characters 31-80)");
			}
			global::haxe.root.Array keys = global::_DynamicObject.DynamicObject_Impl_.orderedKeys(tutorials);
			{
				int keyIndex = 0;
				while (( keyIndex < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
					 ++ keyIndex;
					object def = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorials", key}));
					if (def == null) {
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:56: characters 26-68)");
					}
					if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(tutorials, key), "hasTriggered", 1771786461, true))) {
						// Event types not listed for completion leave a triggered step untouched.
						if (( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "completeTriggerType", 1942044633, true)) ).indexOf(type, default(object)) < 0 )) {
							continue;
						}
						
						// On completion the entry is removed and replaced by the next step in the
						// chain, if the definition names one.
						if (this.checkTutorialCondition(time, key, true)) {
							string baseStepId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(tutorials, key), "baseId", 1428688460, true));
							this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", key}));
							if (global::haxe.root.Reflect.hasField(def, "nextStepId")) {
								string temp = default(string);
								if (global::haxe.root.Reflect.hasField(def, "nextStepId")) {
									temp = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "nextStepId", 1036993434, true));
								}
								else {
									throw haxe.lang.HaxeException.wrap(((string) ("Field \"nextStepId\" is missing") ));
								}
								string nextStepId = temp;
								object nextStep = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorials", nextStepId}));
								if (nextStep == null) {
									throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:69: characters 42-91)");
								}
								// When the next step belongs to a different base, the old base id
								// in self.tutorials is swapped for the new one, and the new entry
								// carries the new base. Example: completing "a_2" (base "a") whose
								// nextStepId is "b_1" with base "b" turns "a" into "b" in the list
								// and stores {baseId "b"} under "b_1".
								if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(nextStep, "baseId", 1428688460, true)), baseStepId)) {
									this.replaceBaseTutorialStep(baseStepId, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(nextStep, "baseId", 1428688460, true)));
									baseStepId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(nextStep, "baseId", 1428688460, true));
								}
								
								bool canTriggerByPrev = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(nextStep, "canTriggerByPrev", 1038257554, true));
								// The next step starts triggered only if its definition's
								// canTriggerByPrev is true; otherwise it must first meet its own
								// start trigger and conditions.
								this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", nextStepId}), ((object) (new global::haxe.lang.DynamicObject(new int[]{1428688460, 1771786461}, new object[]{baseStepId, canTriggerByPrev}, new int[]{}, new double[]{})) ));
							}
							else {
								// A step with no nextStepId ends the chain, so its base id leaves
								// self.tutorials and nothing replaces it.
								this.replaceBaseTutorialStep(baseStepId, default(string));
							}
							
						}
						
					}
					else {
						if (( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "startTriggerType", 100403920, true)) ).indexOf(type, default(object)) < 0 )) {
							continue;
						}
						
						if (this.checkTutorialCondition(time, key, false)) {
							// Only the hasTriggered flag changes; the entry's baseId stays as it
							// was.
							this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", key, "hasTriggered"}), ((object) (true) ));
						}
						
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns true when every condition id listed by the step's definition passes:
		/// completeConditions when hasTriggered is true, startConditions otherwise. Each id is
		/// resolved in defs tutorialConditions and tested by the condition module at the given
		/// time. The loop stops at the first failure, an empty list gives true, and a missing step
		/// definition throws.
		/// </summary>
		public virtual   bool checkTutorialCondition(double time, string defId, bool hasTriggered) {
			object def = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorials", defId}));
			if (def == null) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/TutorialModule.hx:97: characters 30-71)");
			}
			global::haxe.root.Array checkConditions = new global::haxe.root.Array();
			if (hasTriggered) {
				checkConditions = ((global::haxe.root.Array) (elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "completeConditions", 1382876305, true)) ))) );
			}
			else {
				checkConditions = ((global::haxe.root.Array) (elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "startConditions", 1702036858, true)) ))) );
			}
			
			{
				int i = 0;
				int count = checkConditions.length;
				while (( i < count )) {
					int index = i++;
					object condData = global::haxe.root.Reflect.field(this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorialConditions"})), global::haxe.lang.Runtime.toString(checkConditions.__get(index)));
					// A single failing condition makes the whole check false, so later conditions
					// in the list are not evaluated.
					if (!( this.context.modules.condition.checkCondition(time, condData, true) )) {
						return false;
					}
					
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Runtime field writes: only the context hash is handled here, and other fields go to the
		/// base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 427267567:
				{
					this.context = ((evtedor.Context) (value) );
					return ((object) (value) );
				}
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Method-name hashes return Closures bound to this instance so the runtime can call them
		/// later; the context hash returns the field itself.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1850949309:
				{
					return new global::haxe.lang.Closure(this, "triggerTutorials", 1850949309);
				}
				
				case 647240757:
				{
					return new global::haxe.lang.Closure(this, "checkTutorialCondition", 647240757);
				}
				
				case 890183695:
				{
					return new global::haxe.lang.Closure(this, "replaceBaseTutorialStep", 890183695);
				}
				
				case 427267567:
				{
					return ((object) (this.context) );
				}
				
				case 83703243:
				{
					return new global::haxe.lang.Closure(this, "addTutorialStep", 83703243);
				}
				
				case 1256458350:
				{
					return new global::haxe.lang.Closure(this, "removeTutorialStep", 1256458350);
				}
				
				case 2079770629:
				{
					return new global::haxe.lang.Closure(this, "resetSessionTutorial", 2079770629);
				}
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic calls convert each argument from dynargs by position; only
		/// checkTutorialCondition returns a value, and the other methods return null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1850949309:
				{
					this.triggerTutorials(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				}
				
				case 647240757:
				{
					return ((object) (this.checkTutorialCondition(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2))) ));
				}
				
				case 890183695:
				{
					this.replaceBaseTutorialStep(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				}
				
				case 2079770629:
				{
					this.resetSessionTutorial(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				case 1256458350:
				{
					this.removeTutorialStep(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				case 83703243:
				{
					this.addTutorialStep(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists context, then lets the base class add its own fields.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
