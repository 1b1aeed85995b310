/*
 * Runs a tutorial step's configured actions whenever the tutorial manager reports that a triggered
 * step was added, removed or changed state. Each action is sent by name with Unity's SendMessage,
 * so every public method in the ACTIONS region is an action id and receives an object array
 * holding the step id and then the action's string arguments. Actions run one after another inside
 * a coroutine. An action that stores a yield instruction in the shared slot makes the runner wait
 * before the next action. Removing a step cancels its start actions that have not run yet and then
 * runs its complete actions. Helper coroutines poll aim and monster distance, and one-shot load
 * handlers fire triggers once a story or the global map has loaded.
 */
using System;
using System.Collections.Generic;
using MH.AI;
using MH.Unlockables;
using JetBrains.Annotations;
using Elravan.Gui;
using Evtedor;
using Evtedor.Gui;
using Evtedor.SharedLogic;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using UnityEngine;
using Object = UnityEngine.Object;
using Elravan.SharedLogic;
using UnityDI;

namespace MH.Tutorial {
    public class TutorialActionsManager : MonoBehaviour {
        /// <summary>
        /// Shared slot that pausing actions (WaitForSeconds, WaitForEndOfFrame) fill during a
        /// SendMessage call. The runner reads and clears it right after that call returns, so the
        /// instruction only delays the coroutine that sent the action.
        /// </summary>
        YieldInstruction _yieldInstruction;
        /// <summary>
        /// Handle of the running aim check, kept so StopCkeckSight can end it.
        /// </summary>
        Coroutine _sightCoroutine;
        /// <summary>
        /// Handle of the running distance check, kept so StopCheckDistance can end it.
        /// </summary>
        Coroutine _distanceCoroutine;

        /// <summary>
        /// These fields are filled by ContainerHolder.Container.BuildUp in Init and stay null until
        /// Init has run.
        /// </summary>
        [Dependency] ISharedLogic _sharedLogic;
        [Dependency] TutorialManager _tutorialManager;
        [Dependency] DefData _defData;
        [Dependency] GuiManager _guiManager;
        [Dependency] GameInput _gameInput;
        [Dependency] Trigger.TriggerManager _triggerManager;
        [Dependency] GamePause _gamePause;
        /// <summary>
        /// Ids of steps whose start actions are still running. ExecuteStart checks it before each
        /// action, so taking an id out stops that step's remaining start actions.
        /// </summary>
        HashSet<string> _processStartActions;
        /// <summary>
        /// Number of start sequences currently running per step id, so the id is only taken out of
        /// _processStartActions when the last of them ends.
        /// </summary>
        Dictionary<string, int> _startActionRuns = new Dictionary<string, int>();
        /// <summary>
        /// Monsters frozen by PauseMonsters, kept so UnpauseMonsters resumes exactly those and no
        /// others.
        /// </summary>
        HashSet<GameObject> _pausedMonsters;

        /// <summary>
        /// Must be called before any step event can be handled: it injects the dependencies, puts
        /// the tutorial's overlay on the canvas, resets the tutorial UI helper state and creates the
        /// sets before subscribing to the three step events.
        /// </summary>
        public void Init() {
            ContainerHolder.Container.BuildUp(this);
            TutorialUIUtils.Init();
            TutorialUIUtils.Clear();
            _processStartActions = new HashSet<string>();
            _pausedMonsters = new HashSet<GameObject>();
            _tutorialManager.OnAddStep += OnAddStep;
            _tutorialManager.OnRemoveStep += OnRemoveStep;
            _tutorialManager.OnStepStateChanged += OnStepStateChanged;
        }

        /// <summary>
        /// Stops every coroutine and unsubscribes. The null check covers an object that is
        /// destroyed before Init has run.
        /// </summary>
        void OnDestroy() {
            StopAllCoroutines();
            if (_tutorialManager != null) {
                _tutorialManager.OnAddStep -= OnAddStep;
                _tutorialManager.OnRemoveStep -= OnRemoveStep;
                _tutorialManager.OnStepStateChanged -= OnStepStateChanged;
            }
        }

        /// <summary>
        /// Runs the step's start actions again when its state changes, but only once the step has
        /// triggered. The extra end-of-frame delay in LateExecute lets the rest of the frame finish
        /// before the actions run.
        /// </summary>
        void OnStepStateChanged(string stepId, TutorialState stepState) {
            if (!stepState.hasTriggered) {
                return;
            }

            SetupBackBtnListener();
            StartCoroutine(LateExecute(stepId, _defData.tutorials[stepId].startActions));
        }

        /// <summary>
        /// Takes the step out of the running-start set first, so a start sequence still in progress
        /// for it stops at its next action. Its complete actions then run in a fresh coroutine.
        /// </summary>
        void OnRemoveStep(string stepId, TutorialState stepState) {
            if (!stepState.hasTriggered) {
                return;
            }

            SetupBackBtnListener();
            _processStartActions.Remove(stepId);
            StartCoroutine(ExecuteComplete(stepId, _defData.tutorials[stepId].completeActions));
        }

        /// <summary>
        /// Starts the step's start actions right away, but only if the step has already triggered.
        /// </summary>
        void OnAddStep(string stepId, TutorialState stepState) {
            if (!stepState.hasTriggered) {
                return;
            }

            SetupBackBtnListener();
            StartCoroutine(ExecuteStart(stepId, _defData.tutorials[stepId].startActions));
        }

        /// <summary>
        /// Turns off back-button handling while the tutorial is not complete and turns it back on
        /// once it is. This is checked again on every step event because the listener object can be
        /// created or replaced between events.
        /// </summary>
        private void SetupBackBtnListener() {
            Elravan.Gui.BackButtonListener backButtonListener = GameObject.FindObjectOfType<Elravan.Gui.BackButtonListener>();
            if(backButtonListener) {
                backButtonListener.DisableProcessing = !TutorialUtils.IsTutorialComplited(_sharedLogic);
            }
        }

        /// <summary>
        /// Runs the actions in order. Each SendMessage calls the method whose name equals actionId
        /// on this GameObject and passes the array as that method's single argument. For example,
        /// action "HideUI" with args {"A"} calls HideUI(new object[]{ stepId, new[]{"A"} }).
        /// </summary>
        System.Collections.IEnumerator ExecuteStart(string tutorialId, IEnumerable<ActionDef> actions) {
            _processStartActions.Add(tutorialId);
            int runs;
            _startActionRuns.TryGetValue(tutorialId, out runs);
            _startActionRuns[tutorialId] = runs + 1;
            foreach(var actionDef in actions) {
                // Stops early when OnRemoveStep has taken this step out of the set while an
                // earlier action's yield was pending.
                if(!_processStartActions.Contains(tutorialId)) {
                    break;
                }

                SendMessage(actionDef.actionId, new object[] { tutorialId,  actionDef.args });
                // The action that was just called may have set a yield instruction. It is cleared
                // before yielding so the next action starts with an empty slot.
                if(_yieldInstruction != null) {
                    var instruction = _yieldInstruction;
                    _yieldInstruction = null;
                    yield return instruction;
                }
            }
            // Clears the mark once the last running sequence for this step has ended, so a later
            // removal of this step does nothing to a finished sequence.
            _startActionRuns.TryGetValue(tutorialId, out runs);
            if(runs <= 1) {
                _startActionRuns.Remove(tutorialId);
                _processStartActions.Remove(tutorialId);
            } else {
                _startActionRuns[tutorialId] = runs - 1;
            }
        }

        /// <summary>
        /// Same loop as ExecuteStart but with no cancellation check, so complete actions always run
        /// to the end once started.
        /// </summary>
        System.Collections.IEnumerator ExecuteComplete(string tutorialId, IEnumerable<ActionDef> actions) {
            foreach(var actionDef in actions) {
                SendMessage(actionDef.actionId, new object[] { tutorialId, actionDef.args });
                if(_yieldInstruction != null) {
                    var instruction = _yieldInstruction;
                    _yieldInstruction = null;
                    yield return instruction;
                }
            }
        }

        /// <summary>
        /// Waits until the end of the current frame and then starts the normal start sequence as a
        /// separate coroutine.
        /// </summary>
        System.Collections.IEnumerator LateExecute(string tutorialId, IEnumerable<ActionDef> actions) {
            yield return new WaitForEndOfFrame();
            StartCoroutine(ExecuteStart(tutorialId, actions));
        }

        /// <summary>
        /// Each argument is an assembly-qualified or full type name resolved with Type.GetType. A
        /// screen already in the GUI history is skipped with a warning. Otherwise it is shown, and
        /// any public parameterless Init found by reflection is invoked on the returned controller.
        /// </summary>
        void ShowGui(IEnumerable<string> args, DisplayMode mode) {
            foreach(var screenFullName in args) {
                var type = Type.GetType(screenFullName);
                if(!_guiManager.IsHistoryContains(type)) {
                    var screenController = _guiManager.Show(type, mode);
                    var initMethod = type.GetMethod("Init");
                    if(initMethod != null) {
                        initMethod.Invoke(screenController, null);
                    }
                } else {
                    Debug.LogWarning(screenFullName + " Already exists");
                }

            }
        }

        /// <summary>
        /// Returns the definition of the step whose id is in args[0], or null when no arguments
        /// were passed.
        /// </summary>
        [CanBeNull]
        TutorialStepDef GetStepDef(object[] args) {
            if(args == null || args.Length == 0) {
                return null;
            }

            return _sharedLogic.Defs.tutorials[(string)args[0]];
        }

        /// <summary>
        /// Extracts the action's string arguments from args[1]. When args is null or has fewer than
        /// two entries, the result is an empty array and never null. Example: {"step1", {"X","Y"}}
        /// gives {"X","Y"}, and {"step1"} gives an empty array.
        /// </summary>
        static string[] GetActionArgs(object[] args) {
            return args is null || args.Length <= 1 ? new string[0] : (string[])args[1];
        }

        /// <summary>
        /// Polls until the weapon's sight is on a target and then fires "SightOnTarget" once. The
        /// interval is in milliseconds, so 500 waits 0.5 s between checks. If no WeaponModel or
        /// RagdollManager exists, the coroutine ends without firing anything.
        /// </summary>
        System.Collections.IEnumerator CheckSight(float interval) {
            var weaponModel = GameObject.FindObjectOfType<WeaponModel>();
            var ragdollManager = ContainerHolder.Container.Resolve<RagdollManager>();
            if(weaponModel != null && ragdollManager != null) {
                for(; ; ) {
                    // Ragdoll poses are refreshed, and then one end of frame and one physics step
                    // are awaited, so the sight test sees the updated colliders.
                    ragdollManager.UpdateRagdollPoses();
                    yield return new WaitForEndOfFrame();
                    yield return new WaitForFixedUpdate();
                    if(weaponModel.SightOnTarget()) {
                        break;
                    }
                    yield return new WaitForSeconds(interval / 1000);
                }

                _triggerManager.Trigger("SightOnTarget");
            }
        }

        /// <summary>
        /// Polls every interval milliseconds (1000 means one second) until any active monster is
        /// within distance of its BTMediator target. It then fires "DistanceToTargetAchieved" once
        /// and ends. Spawn points are collected once at the start, but their Monsters lists are
        /// read again on every pass.
        /// </summary>
        System.Collections.IEnumerator CheckDistance(float interval, float distance) {
            var spawnPoints = GameObject.FindObjectsOfType<CharacterSpawnPoint>();
            if(spawnPoints != null) {
                for(; ; ) {
                    foreach(var point in spawnPoints) {
                        var monsters = point.Monsters;
                        foreach(var monster in monsters) {
                            if(!monster.activeInHierarchy) {
                                continue;
                            }

                            var btMediator = monster.GetComponent<BTMediator>();
                            // Monsters without a BTMediator or without a target are ignored. The
                            // comparison is inclusive, so a monster exactly at the distance
                            // counts.
                            if(btMediator != null 
                               && btMediator.Target != null 
                               && Vector3.Distance(btMediator.Target.transform.position, monster.transform.position) <= distance) {
                                _triggerManager.Trigger("DistanceToTargetAchieved");
                                yield break;
                            }
                        }
                    }

                    yield return new WaitForSeconds(interval / 1000);
                }
            }
        }

        /// <summary>
        /// Blocks or allows shooting through the weapon dispatcher's DisableShoot flag. Nothing
        /// happens if no dispatcher is registered.
        /// </summary>
        void ToggleShoot(bool isEnable) {
            var dispatcher = ContainerHolder.Container.Resolve<WeaponSystem.WeaponDispatcher>();
            if(dispatcher) {
                dispatcher.DisableShoot = !isEnable;
            }
        }

        /// <summary>
        /// Sets DisableGo on every BTMediator present right now. Monsters spawned later keep their
        /// own default.
        /// </summary>
        void ToggleGo(bool isEnable) {
            var monsters = GameObject.FindObjectsOfType<BTMediator>();
            foreach(var monster in monsters) {
                if(monster) {
                    monster.DisableGo = !isEnable;
                }
            }
        }

        /// <summary>
        /// Freezes or resumes each monster. Movement lerp and behaviour tree are toggled directly.
        /// Animation is only turned back on for a living monster, so dead bodies stay still. The
        /// nav agent is stopped on pause but resumed only when the monster is alive.
        /// </summary>
        void ToggleMonsters(IEnumerable<GameObject> monsters, bool isEnable) {
            foreach(var monsterObj in monsters) {
                var navMeshController = monsterObj.GetComponent<LerpToTarget>();
                if(navMeshController) {
                    navMeshController.enabled = isEnable;
                }

                var animation = monsterObj.GetComponent<Animation>();
                var bt = monsterObj.GetComponent<BTMediator>();
                if(animation) {
                    animation.enabled = isEnable && (bt != null && bt.IsAlive);
                }

                if(bt) {
                    bt.enabled = isEnable;
                    if(isEnable) {
                        bt.ResumeMainBehaviour();
                    } else {
                        bt.PauseMainBehaviour();
                    }

                    //NavMesh
                    if(bt.NavMeshAgent != null && bt.NavMeshAgent.isActiveAndEnabled) {
                        if(!isEnable) {
                            bt.NavMeshAgent.Stop();
                        } else if(bt.IsAlive) {
                            bt.NavMeshAgent.Resume();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every object carrying any of the given tags, toggles only the MonoBehaviours whose
        /// type namespace starts with "MH". Scripts from other namespaces on the same object are
        /// left as they are.
        /// </summary>
        void ToggleComponents(string[] tags, bool isEnable) {
            foreach(var tag in tags) {
                var objs = GameObject.FindGameObjectsWithTag(tag);
                foreach(var obj in objs) {
                    var behaviours = obj.GetComponents<MonoBehaviour>();
                    foreach(var behaviour in behaviours) {
                        if(behaviour != null && behaviour.GetType().Namespace != null && behaviour.GetType().Namespace.StartsWith("MH")) {
                            behaviour.enabled = isEnable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the mission only when all of these hold: it exists in the definitions, the player
        /// has state for its region, that region's current mission of the same type is this exact
        /// id, and there is enough energy for its cost. In any other case it returns silently.
        /// skipIntro is passed through to GameStateManager.LoadMission.
        /// </summary>
        void CheckAndLoadMission(string targetMissionId, bool skipIntro = false) {
            MissionPresetDef targetMission;
            if(_defData.missions.TryGetValue(targetMissionId, out targetMission)) {
                RegionState targetRegion;
                if(_sharedLogic.Data.self.regions.TryGetValue(targetMission.region, out targetRegion)) {
                    String mission;
                    if(targetRegion.missions.TryGetValue(targetMission.type, out mission) && mission == targetMissionId) {
                        var energyModel = ContainerHolder.Container.Resolve<EnergyModel>();
                        var energyCost = _sharedLogic.Defs.missions[targetMissionId].energyCost;
                        if(energyModel.CheckEnoughEnergy(energyCost)) {
                            GameStateManager.LoadMission(targetMissionId, skipIntro);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself first so it runs once per subscription. If a
        /// location is active, it unloads mission resources and then fires "StartEpisode".
        /// </summary>
        void OnEpisodLoaded() {
            GameStateManager.LocationInitialized -= OnEpisodLoaded;
            if(GameStateManager.GameState == GameState.Location) {
                var missionModel = ContainerHolder.Container.Resolve<MissionModel>();
                if(missionModel != null) {
                    missionModel.UnloadResources();
                }
            }

            _triggerManager.Trigger("StartEpisode");
        }

        /// <summary>
        /// One-shot handler for the global map load. It unloads mission resources when in a
        /// location and then fires "MissionResultToMap".
        /// </summary>
        void OnGlobalMapLoaded() {
            GameStateManager.LocationInitialized -= OnGlobalMapLoaded;
            if(GameStateManager.GameState == GameState.Location) {
                var missionModel = ContainerHolder.Container.Resolve<MissionModel>();
                if(missionModel != null) {
                    missionModel.UnloadResources();
                }
            }

            _triggerManager.Trigger("MissionResultToMap");
        }

        void PlayAnimation(string state, string target) {
            var go = GameObject.FindGameObjectWithTag(target);
            if(go != null) {
                var animator = go.GetComponent<Animator>();
                if(animator != null) {
                    animator.Play(state);
                }
            }
        }

        #region ACTIONS

        /// <summary>
        /// Every method below is reached through SendMessage with its own name as the action id.
        /// args[0] is the step id and args[1] is the string argument array, read through
        /// GetActionArgs or GetStepDef.
        /// </summary>
        public void HideOtherUI(object[] args) {
            TutorialUIUtils.HideOtherUI(GetActionArgs( args));
        }

        public void ShowAllUI(object[] args) {
            TutorialUIUtils.ShowAllUI();
        }

        public void Enable(object[] args) {
            TutorialUIUtils.Enable(GetActionArgs(args));
        }

        public void Disable(object[] args) {
            TutorialUIUtils.Disable(GetActionArgs(args));
        }

        public void HideUI(object[] args) {
            var objNames = GetActionArgs(args);
            // An empty argument list means nothing to hide, so the helper is not called at all.
            if(objNames == null || objNames.Length == 0)
                return;
            TutorialUIUtils.HideUI(objNames);
        }

        public void EnableTutorialUI(object[] args) {
            TutorialUIUtils.EnableTutorialUI();
        }

        public void DisableTutorialUI(object[] args) {
            TutorialUIUtils.DisableTutorialUI();
        }

        /// <summary>
        /// The mask image setting comes from the step definition named in args[0], and the object
        /// names come from args[1].
        /// </summary>
        public void ShowMask(object[] args) {
            var objNames = GetActionArgs(args);
            TutorialStepDef stepDef = GetStepDef(args);
            TutorialUIUtils.ShowMask(objNames, stepDef.showMaskImage);
        }

        public void HideMask(object[] args) {
            TutorialUIUtils.HideMask();
        }

        public void DisableMaskInput(object[] args) {
            TutorialUIUtils.DisableMaskTap();
        }

        public void EnableMaskInput(object[] args) {
            TutorialUIUtils.EnableMaskTap();
        }

        public void Select(object[] args) {
            TutorialUIUtils.Select(GetActionArgs(args));
        }

        public void UnselectAll(object[] args) {
            TutorialUIUtils.UnselectAll();
        }

        public void SelectGO(object[] args) {
            var names = GetActionArgs(args);
            TutorialUIUtils.SelectGO(names);
        }

        public void UnselectGO(object[] args) {
            var names = GetActionArgs(args);
            TutorialUIUtils.UnselectGO(names);
        }

        public void SelectGOByName(object[] args) {
            var names = GetActionArgs(args);
            // The called helper name is used exactly as it is spelled here.
            TutorialUIUtils.SelectGOByNamae(names);
        }

        public void UnselectGOByName(object[] args) {
            var names = GetActionArgs(args);
            TutorialUIUtils.UnselectGOByName(names);
        }

        public void ShowScreen(object[] args) {
            ShowGui(GetActionArgs(args), DisplayMode.Normal);
        }

        /// <summary>
        /// Expects exactly one argument: the name of a WeaponPanel.ShopFilter member, which
        /// Enum.Parse converts. The shop is not opened when it is already shown or in history, or
        /// when the filter yields no keys.
        /// </summary>
        public void ShowWeaponShop(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            if(_guiManager.TryGet<WeaponShopScreen>() || _guiManager.IsHistoryContains(typeof(WeaponShopScreen))) {
                Debug.LogWarning("WeaponShopScreen Already exists");
                return;
            }

            var filterType = (WeaponPanel.ShopFilter)Enum.Parse(typeof(WeaponPanel.ShopFilter), arg[0]);
            var filter = WeaponPanel.ShopUtils.GetFilterKeys(_sharedLogic, filterType);
            if(filter != null && filter.Count > 0) {
                var shop = _guiManager.Show<WeaponShopScreen>();
                shop.Init(filter);
            }
        }

        public void GUIBack(object[] args) {
            _guiManager.Back();
        }

        public void SendStatisticsEvent(object[] args) {
            SendMellanoEvent(args);
        }

        /// <summary>
        /// Needs exactly one argument, the stage name, which is sent as a TutorialStepEvent. The
        /// stage "completeTutorial" is also passed on to the tracking system with the whole
        /// argument array.
        /// </summary>
        private void SendMellanoEvent(object[] args) {
            var arg = GetActionArgs(args);
            if(arg.Length != 1) {
                Debug.LogError("Statistics TutorEvent needs arguments == 1");
                return;
            }

            var e = Evtedor.Mellano.MellanoStats.CreateEvent<Evtedor.Mellano.Events.TutorialStepEvent>(false);
            e.StageName = arg[0];
            Evtedor.Mellano.MellanoStats.SendEvent(e);

            if(arg[0].ToString() == "completeTutorial") {
                Evtedor.Statistic.TrackingSystem.Instance.TutorEvent(arg);
            }
        }

        /// <summary>
        /// Shows one hint per argument. With no arguments it does nothing.
        /// </summary>
        public void ShowHint(object[] args) {
            var hints = GetActionArgs(args);

            foreach(var hint in hints) {
                TutorialUIUtils.ShowHint(hint, _defData.hints[hint]);
            }
        }

        public void HideAllHints(object[] args) {
            TutorialUIUtils.HideAllHints();
        }

        public void HideHints(object[] args) {
            var hints = GetActionArgs(args);
            if(hints == null || hints.Length == 0) 
                return;

            foreach(var hint in hints) {
                TutorialUIUtils.HideHint(hint);
            }
        }

        public void DisableSwipe(object[] args) {
            var swipeInputSystem = ContainerHolder.Container.Resolve<SwipeInput>();
            swipeInputSystem.enabled = false;
        }

        public void EnableSwipe(object[] args) {
            var swipeInputSystem = ContainerHolder.Container.Resolve<SwipeInput>();
            swipeInputSystem.enabled = true;
        }

        /// <summary>
        /// Selects the item whose id is the single argument in the currently shown weapon panel. It
        /// logs an error and does nothing if no panel is shown.
        /// </summary>
        public void SelectShopItem(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            var container = _guiManager.TryGet<WeaponPanel.WeaponPanelBase>();
            if(container == null) {
                Debug.LogError("WeaponPanelBase doesn't shown");
                return;
            }
            container.SelectItem(arg[0]);
        }

        public void SelectMission(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            // Selects the mission only if a global map controller exists in the scene. Otherwise
            // the action has no effect.
            var globalMap = GameObject.FindObjectOfType<GlobalMapController>();
            if(globalMap)
                globalMap.SelectMission(arg[0]);
        }

        public void ShopDisableSelect(object[] args) {

            var itemHolder = GameObject.FindObjectOfType<WeaponPanel.WeaponViewerControls>();
            if(itemHolder) {
                itemHolder.ToggleTap(false);
            }
        }

        public void ShopEnableSelect(object[] args) {
            var itemHolder = GameObject.FindObjectOfType<WeaponPanel.WeaponViewerControls>();
            if(itemHolder) {
                itemHolder.ToggleTap(true);
            }
        }

        /// <summary>
        /// Each argument is a consumable id, locked through a shared-logic command.
        /// </summary>
        public void LockConsumables(object[] args) {
            var consumables = GetActionArgs(args);

            foreach(var consumable in consumables) {
                _sharedLogic.Commands.LockConsumable(consumable);
            }
        }

        public void UnlockConsumables(object[] args) {
            var consumables = GetActionArgs(args);

            foreach(var consumable in consumables) {
                _sharedLogic.Commands.UnlockConsumable(consumable);
            }
        }

        /// <summary>
        /// Arguments are tag names, not component names, and they are handled by ToggleComponents.
        /// </summary>
        public void DisableComponents(object[] args) {
            var tags = GetActionArgs(args);
            ToggleComponents(tags, false);
        }

        public void EnableComponents(object[] args) {
            var tags = GetActionArgs(args);
            ToggleComponents(tags, true);
        }

        /// <summary>
        /// Arguments are type names resolved with Type.GetType, as in ShowGui.
        /// </summary>
        public void LockScreens(object[] args) {
            var names = GetActionArgs(args);

            foreach(var name in names) {
                _guiManager.LockScreen(Type.GetType(name));
            }
        }

        public void UnlockScreens(object[] args) {
            var names = GetActionArgs(args);

            foreach(var name in names) {
                _guiManager.UnlockScreen(Type.GetType(name));
            }
        }

        /// <summary>
        /// Plays the Animator state "New" on the first object found for each tag. Tags with no
        /// object or no Animator are skipped.
        /// </summary>
        public void PlayNewAnimation(object[] args) {
            var targets = GetActionArgs(args);
            foreach(var target in targets) {
                PlayAnimation("New", target);
            }
        }

        /// <summary>
        /// Adds every listed step through shared logic. The resulting add event will then reach
        /// OnAddStep through the tutorial manager.
        /// </summary>
        public void AddTutorialStep(object[] args) {
            var stepIds = GetActionArgs(args);

            foreach(var stepId in stepIds) {
                _sharedLogic.Commands.AddTutorialStep(stepId);
            }
        }

        /// <summary>
        /// Pauses the running action sequence: the parsed seconds become the shared yield
        /// instruction, so "1.5" delays the next action by 1.5 s. With zero or several arguments no
        /// pause is set.
        /// </summary>
        public void WaitForSeconds(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }
            _yieldInstruction = new WaitForSeconds(float.Parse(arg[0]));
        }

        /// <summary>
        /// Fires every listed trigger id in order.
        /// </summary>
        public void Trigger(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length == 0) {
                return;
            }
            foreach(var id in arg) {
                _triggerManager.Trigger(id);
            }
        }

        /// <summary>
        /// Makes the running sequence wait until the end of the current frame before its next
        /// action.
        /// </summary>
        public void WaitForEndOfFrame(object[] args) {
            _yieldInstruction = new WaitForEndOfFrame();
        }

        public void RemoveTutorialStep(object[] args) {
            var stepIds = GetActionArgs(args);

            foreach(var stepId in stepIds) {
                _sharedLogic.Commands.RemoveTutorialStep(stepId);
            }
        }

        public void ResetSessionTutorial(object[] args) {
            var stepIds = GetActionArgs(args);

            foreach(var stepId in stepIds) {
                _sharedLogic.Commands.ResetSessionTutorial(stepId);
            }
        }

        /// <summary>
        /// Makes the given weapon primary only when the player owns it and it is not already
        /// primary, so no command is sent for a change that would do nothing.
        /// </summary>
        public void SetWeapon(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            if(_sharedLogic.Data.self.player.ownedWeapons.ContainsKey(arg[0]) && _sharedLogic.Data.self.player.primaryWeaponId != arg[0]) {
                _sharedLogic.Commands.SetWeaponPrimary(arg[0]);
            }
        }

        /// <summary>
        /// The single argument is a mission id, which CheckAndLoadMission loads with its intro.
        /// </summary>
        public void LoadMission(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            var targetMissionId = arg[0];
            CheckAndLoadMission(targetMissionId);
        }

        /// <summary>
        /// Loads the player's current mission with its intro, subject to the same checks as
        /// LoadMission.
        /// </summary>
        public void LoadCurrentMission(object[] args) {
            CheckAndLoadMission(_sharedLogic.Data.self.currentMissionId);
        }

        /// <summary>
        /// Same as LoadMission but with skipIntro set to true.
        /// </summary>
        public void LoadAndStartMission(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            var targetMissionId = arg[0];
            CheckAndLoadMission(targetMissionId, true);
        }

        public void LoadAndStartCurrentMission(object[] args) {
            CheckAndLoadMission(_sharedLogic.Data.self.currentMissionId, true);
        }

        /// <summary>
        /// The argument is the tag of the cutscene root. Its first child is activated before the
        /// controller is looked up, including inactive children, and is then given camera
        /// references and started.
        /// </summary>
        public void PlayCutscene(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            var cutscene = GameObject.FindGameObjectWithTag(arg[0]);
            cutscene.transform.GetChild(0).gameObject.SetActive(true);
            var cutsceneComponent = cutscene.GetComponentInChildHierarchy<QuickCutsceneController>(true);
            cutsceneComponent.SetCameraPointReferences();
            cutsceneComponent.ActivateCutscene();
        }

        /// <summary>
        /// Plays the story whose id is the single argument. Loading the episode fires
        /// "StartEpisode" through OnEpisodLoaded. When the story finishes, the global map is loaded
        /// and "MissionResultToMap" is fired through OnGlobalMapLoaded.
        /// </summary>
        public void StartEpisode(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            var story = ContainerHolder.Container.Resolve<StoriesManager>();
            story.currentStory = _sharedLogic.Defs.stories[arg[0]];
            story.OnStoryFinished = delegate {
                GameStateManager.InitGlobalMap();
                GameStateManager.LocationInitialized += OnGlobalMapLoaded;
            };

            GameStateManager.InitEpisode();
            GameStateManager.LocationInitialized += OnEpisodLoaded;
        }

        /// <summary>
        /// The lock state is queried first, so the lock command only runs when offers are not
        /// already locked.
        /// </summary>
        public void LockOffers(object[] args) {
            var isLocked = _sharedLogic.Queries.IsOffersLocked();
            if(!isLocked) {
                _sharedLogic.Commands.LockOffers();
            }
        }

        /// <summary>
        /// Sends the unlock command only while offers are locked.
        /// </summary>
        public void UnlockOffers(object[] args) {
            var isLocked = _sharedLogic.Queries.IsOffersLocked();
            if(isLocked) {
                _sharedLogic.Commands.UnlockOffers();
            }
        }

        /// <summary>
        /// Turns off game input and passes true to the rotation controller's ToggleInput when one
        /// is registered. EnableGameInput passes false.
        /// </summary>
        public void DisableGameInput(object[] args) {
            _gameInput.Enabled = false;
            var rotationController = ContainerHolder.Container.Resolve<RotationController>();
            if(rotationController)
                rotationController.ToggleInput(true);
        }

        public void EnableGameInput(object[] args) {
            _gameInput.Enabled = true;
            var rotationController = ContainerHolder.Container.Resolve<RotationController>();
            if(rotationController)
                rotationController.ToggleInput(false);
        }

        public void PauseMission(object[] args) {
            var missionLogic = GameObject.FindObjectOfType<MissionLogic>();
            if(missionLogic) {
                missionLogic.SetPause(true);
            }
        }

        public void UnpauseMission(object[] args) {
            var missionLogic = GameObject.FindObjectOfType<MissionLogic>();
            if(missionLogic) {
                missionLogic.SetPause(false);
            }
        }

        /// <summary>
        /// Raises the alarm on every BTMediator present right now.
        /// </summary>
        public void ForceAggro(object[] args) {
            var monsters = GameObject.FindObjectsOfType<BTMediator>();
            foreach(var monster in monsters) {
                monster.SetAlarm();
            }
        }

        public void ForceAttack(object[] args) {
            BTMediator[] monsters = GameObject.FindObjectsOfType<BTMediator>();
            foreach(BTMediator monster in monsters) {
                monster.ForceAttack();
            }
        }

        /// <summary>
        /// The single argument is the polling interval in milliseconds, parsed as an int. The
        /// returned handle is stored so StopCkeckSight can stop this check.
        /// </summary>
        public void StartCheckSight(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }

            _sightCoroutine = StartCoroutine(CheckSight(int.Parse(arg[0])));
        }

        /// <summary>
        /// The action id must match this method's exact name for SendMessage to reach it. The
        /// handle is cleared even when no check was running.
        /// </summary>
        public void StopCkeckSight(object[] args) {
            if(_sightCoroutine != null) {
                StopCoroutine(_sightCoroutine);
            }
            _sightCoroutine = null;
        }

        /// <summary>
        /// The single argument is the trigger distance, parsed as an int. The polling interval is
        /// fixed at 1000 ms.
        /// </summary>
        public void StartCheckDistance(object[] args) {
            var arg = GetActionArgs(args);
            if(arg == null || arg.Length != 1) {
                return;
            }
            _distanceCoroutine = StartCoroutine(CheckDistance(1000, int.Parse(arg[0])));
        }

        public void StopCheckDistance(object[] args) {
            if(_distanceCoroutine != null) {
                StopCoroutine(_distanceCoroutine);
            }
            _distanceCoroutine = null;
        }

        /// <summary>
        /// Tells every MonsterAttack not to hide its weapon.
        /// </summary>
        public void StopHideWeapon(object[] args) {
            var monsterAttacks = GameObject.FindObjectsOfType<MonsterAttack>();
            foreach(var attack in monsterAttacks) {
                attack.DontHideWeapon();
            }
        }

        public void HideWeapon(object[] args) {
            ContainerHolder.Container.Resolve<WeaponSystem.WeaponDispatcher>().ForceHide();
        }

        public void HideHud(object[] args) {
            ContainerHolder.Container.Resolve<IngameHUD>().SetHudEnabled(false);
        }

        /// <summary>
        /// A monster is taken to be the parent object of its MonsterAttack. Only active monsters
        /// not already in the set are paused, so calling this twice does not pause or record the
        /// same monster twice.
        /// </summary>
        public void PauseMonsters(object[] args) {
            var monsterAttacks = GameObject.FindObjectsOfType<MonsterAttack>();
            var monsters = new List<GameObject>();
            foreach(var attack in monsterAttacks) {
                var monster = attack.transform.parent.gameObject;
                if(monster.activeSelf && !_pausedMonsters.Contains(monster)) {
                    _pausedMonsters.Add(monster);
                    monsters.Add(monster);
                }
            }
            ToggleMonsters(monsters, false);
        }

        /// <summary>
        /// Resumes exactly the monsters recorded by earlier PauseMonsters calls and then forgets
        /// them. Monsters paused in any other way are not touched.
        /// </summary>
        public void UnpauseMonsters(object[] args) {
            ToggleMonsters(_pausedMonsters, true);
            _pausedMonsters.Clear();
        }

        public void DisableShoot(object[] args) {
            ToggleShoot(false);
        }

        public void EnableShoot(object[] args) {
            ToggleShoot(true);
        }

        public void EnableGo(object[] args) {
            ToggleGo(true);
        }

        public void DisableGo(object[] args) {
            ToggleGo(false);
        }

        /// <summary>
        /// Closes all screens and completes the current mission through shared logic. The mission's
        /// definition is read before these commands run, so the outro lookup uses the mission that
        /// was current when the action started.
        /// </summary>
        public void ForceCompleteMission(object[] args) {
            _guiManager.CloseAll();
            var missionPreset = _sharedLogic.Defs.missions[_sharedLogic.Data.self.currentMissionId];
            _sharedLogic.Commands.ForceCompleteMission();
            _sharedLogic.Commands.NextMission((int)ContainerHolder.Container.Resolve<Achievements.MissionAchievementManager>().MissionStats);
            _triggerManager.Trigger("FinishMission");
            _sharedLogic.Commands.CheckCurrentOffers();
            ContainerHolder.Container.Resolve<Achievements.ProgressManager>().ProcessRegionMission();

            // With an outro story, the episode is loaded first and the global map follows when the
            // story finishes, as in StartEpisode. Otherwise the return is skipped and the global
            // map loads right away.
            if(missionPreset.missionOutroId != null) {
                var outro = _sharedLogic.Defs.stories[missionPreset.missionOutroId];
                if(outro != null) {
                    var story = ContainerHolder.Container.Resolve<StoriesManager>();
                    story.currentStory = outro;
                    story.OnStoryFinished = delegate {
                        GameStateManager.InitGlobalMap();
                        GameStateManager.LocationInitialized += OnGlobalMapLoaded;
                    };

                    GameStateManager.InitEpisode();
                    GameStateManager.LocationInitialized += OnEpisodLoaded;
                    return;
                }
            }
            GameStateManager.InitGlobalMap();
            GameStateManager.LocationInitialized += OnGlobalMapLoaded;
        }
        #endregion
    }
}
