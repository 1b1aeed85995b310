/*
 * Keeps a local copy of the shared-logic session tutorial dictionary and raises add, remove and
 * state-changed events when that copy and the shared data differ. Each game trigger from the
 * trigger manager is matched against the step definitions. Untriggered steps match on start
 * trigger types and triggered steps match on complete trigger types, and any match sends one
 * TriggerTutorials command. When a step becomes triggered, or is already triggered when first
 * seen, CorrectPlayerState grants the player whatever that step's definition requires and the
 * player lacks. Dependencies are injected in the constructor before any subscription, and Dispose
 * removes the handlers.
 */
using JsonFx.Json;
using elravan.clientapi;
using Elravan.Evtedor.Resources;
using Evtedor;
using Evtedor.Models;
using Evtedor.SharedLogic;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using UnityEngine;
using UnityDI;
using System.Collections.Generic;
using System.Linq;
using System;
using evtedor;
using Evtedor.Gui;
using Elravan.Configuration;
using Elravan.Utils;

namespace MH.Tutorial
{
    public class TutorialManager : IDisposable
    {
        #region Dependencies

        [Dependency]
        private ISharedLogic _sharedLogic = default(ISharedLogic);

        [Dependency]
        private GuiManager _guiManager;

        [Dependency]
        private MH.Trigger.TriggerManager _triggerManager;

        [Dependency]
        PlayerModel _playerModel = null;

        [Dependency]
        EnergyModel _energyModel = null;

        #endregion

        #region Events

        /// <summary>
        /// The events start with empty handlers so they can be raised without a null check.
        /// </summary>
        public event Action<string, TutorialState> OnAddStep = (id, state) => {};
        public event Action<string, TutorialState> OnRemoveStep = (id, state) => {};

        public event Action<string, TutorialState> OnStepStateChanged = (id, state) => {};

        #endregion

        /// <summary>
        /// Local snapshot keyed by step id. UpdateSteps compares it with the shared data to detect
        /// removed steps, added steps and hasTriggered changes.
        /// </summary>
        Dictionary<string, TutorialState> _sessionTutorials;

        /// <summary>
        /// The session-tutorial map whose ItemChanged is hooked, so a replacement can unhook it.
        /// </summary>
        DispatchingDictionary<string, TutorialState, TutorialState> _hookedSessionTutorials;

        #region Public

        public TutorialManager()
        {
            // Fills the [Dependency] fields. This must come before the subscriptions below,
            // because they dereference _sharedLogic and _triggerManager.
            ContainerHolder.Container.BuildUp(this);

            _sessionTutorials = new Dictionary<string, TutorialState>();

            _sharedLogic.Data.self.sessionTutorialsChanged += OnSessionTutorialsChanged;
            _hookedSessionTutorials = _sharedLogic.Data.self.sessionTutorials;
            _hookedSessionTutorials.ItemChanged += OnSessionTutorialsItemChanged;

            _triggerManager.OnTrigger += OnTrigger;

            // Initial sync that announces every existing step through OnAddStep. A subscriber
            // attached after construction never receives these calls.
            UpdateSteps();
        }

        public void Dispose()
        {
            _sharedLogic.Data.self.sessionTutorialsChanged -= OnSessionTutorialsChanged;

            // The dictionary may be null here, so the ItemChanged handler is detached only when it
            // exists.
            if(_sharedLogic.Data.self.sessionTutorials != null)
            {
                _sharedLogic.Data.self.sessionTutorials.ItemChanged -= OnSessionTutorialsItemChanged;
            }

            _triggerManager.OnTrigger -= OnTrigger;
        }

        #endregion

        #region Handlers

        void OnTrigger(string triggerType)
        {
            CheckTutorials(triggerType);
        }

        void OnSessionTutorialsItemChanged(string stepId, TutorialState stepState)
        {
            UpdateSteps();
        }

        /// <summary>
        /// Receives the replacement dictionary, moves the ItemChanged hook from the old one to it
        /// and resyncs the local snapshot against it.
        /// </summary>
        void OnSessionTutorialsChanged(DispatchingDictionary<string, TutorialState, TutorialState> sessionTutorials)
        {
            if (_hookedSessionTutorials != null)
            {
                _hookedSessionTutorials.ItemChanged -= OnSessionTutorialsItemChanged;
            }
            _hookedSessionTutorials = sessionTutorials;
            sessionTutorials.ItemChanged += OnSessionTutorialsItemChanged;
            UpdateSteps();
        }

        #endregion

        void UpdateSteps()
        {
            var sessionTutorials = _sharedLogic.Data.self.sessionTutorials;

            // Delete Steps
            foreach (var stepId in _sessionTutorials.Keys.ToArray()/*Notify 'Collection' was modified; enumeration operation may not execute*/)
            {
                TutorialState newTutorialState;
                // If a step is gone from the shared data, it is dropped locally and announced with
                // its last known local state. If it is still present, only its hasTriggered flag
                // is compared.
                if (!sessionTutorials.TryGetValue(stepId, out newTutorialState))
                {
                    TutorialState oldTutorialState;
                    if (_sessionTutorials.TryGetValue(stepId, out oldTutorialState))
                    {
                        _sessionTutorials.Remove(stepId);
                        OnRemoveStep(stepId, oldTutorialState);
                    }
                }
                else
                {
                    // For example, local false and shared true calls OnHasTriggeredChanged, which
                    // corrects player state and replaces the stored state.
                    if (newTutorialState.hasTriggered != _sessionTutorials[stepId].hasTriggered)
                        OnHasTriggeredChanged(stepId, newTutorialState);
                }
            }

            // New steps are announced only after this loop, so every OnAddStep handler runs once
            // the snapshot already holds all the new steps.
            var addedTutorials = new List<KeyValuePair<string, TutorialState>>();
            foreach (var sessionTutorial in sessionTutorials)
            {
                if (!_sessionTutorials.ContainsKey(sessionTutorial.Key))
                {
                    var stepId = sessionTutorial.Key;
                    var stepState = sessionTutorial.Value;

                    _sessionTutorials.Add(sessionTutorial.Key, sessionTutorial.Value);

                    // stepId and stepState are locals declared inside the loop, so each handler is
                    // bound to its own step. The triggered argument is ignored.
                    sessionTutorial.Value.hasTriggeredChanged +=
                        (triggered) => OnHasTriggeredChanged(stepId, stepState);

                    addedTutorials.Add(new KeyValuePair<string, TutorialState>(stepId, stepState));

                    // A step that is already triggered when first seen has its player state
                    // corrected immediately, before OnAddStep fires for it.
                    if (sessionTutorial.Value.hasTriggered)
                    {
                        CorrectPlayerState(stepId);
                    }
                }
            }

            foreach (var tutorial in addedTutorials)
            {
                OnAddStep(tutorial.Key, tutorial.Value);
            }
        }

        /// <summary>
        /// Grant commands are issued first, then the snapshot is updated, and listeners are
        /// notified last.
        /// </summary>
        void OnHasTriggeredChanged(string stepId, TutorialState tutorialState)
        {
            CorrectPlayerState(stepId);
            _sessionTutorials[stepId] = tutorialState;
            OnStepStateChanged(stepId, tutorialState);
        }

        #region Service

        /// <summary>
        /// Returns true on the first step whose definition lists the trigger for its current phase.
        /// Returns false when the shared dictionary is null.
        /// </summary>
        public bool AnyStepToTrigger(string triggerType)
        {
            if (_sharedLogic.Data.self.sessionTutorials != null)
            {
                return _sharedLogic.Data.self.sessionTutorials.Any(step => CanBeTriggered(step.Key, step.Value, triggerType));
            }
            return false;
        }

        void CheckTutorials(string triggerType)
        {
            // Only one command is sent per trigger, however many steps match.
            if (AnyStepToTrigger(triggerType))
            {
                _sharedLogic.Commands.TriggerTutorials(triggerType);
            }

            var bugTriggerTutorial = "tutorial_baseControl_01";
            // Logs an error on InitGame when tutorial_baseControl_01 is present and not triggered,
            // and CheckTutorialCondition with false returns false.
            if (triggerType == "InitGame" && _sharedLogic.Data.self.sessionTutorials.ContainsKey(bugTriggerTutorial) && !_sharedLogic.Data.self.sessionTutorials[bugTriggerTutorial].hasTriggered &&
                !_sharedLogic.Queries.CheckTutorialCondition(bugTriggerTutorial, false))
            {
                UnityEngine.Debug.LogError("!!! RESTART TUTORIAL OCCURED !!!");
            }
        }

        bool CanBeTriggered(string stepId, TutorialState tutorialState, string triggerType)
        {
            // Every session step id is expected to have a definition.
            var tutorialStepDef = _sharedLogic.Defs.tutorials[stepId];

            // For example, a step whose completeTriggerType contains "InitGame" matches that
            // trigger only once hasTriggered is true. Before that, only its startTriggerType is
            // consulted.
            if ( tutorialState.hasTriggered)
            {
                return tutorialStepDef.completeTriggerType.Contains( triggerType );
            }
            else
            {
                return tutorialStepDef.startTriggerType.Contains( triggerType );
            }
        }

        #endregion

        void CorrectPlayerState(string stepId)
        {
            var tutorialStepDef = _sharedLogic.Defs.tutorials[stepId];
            // Returns early when the definition requires nothing.
            if (tutorialStepDef.playerState == null || tutorialStepDef.playerState.Length == 0) return;

            var wasProducts = new Dictionary<string, int>();

            foreach (var productId in tutorialStepDef.playerState)
            {
                // Each listed product id is resolved to a tutorial product whose type selects how
                // the shortfall is measured and granted.
                var product = _sharedLogic.Defs.tutorialProducts[productId];
                switch (product.type)
                {
                    case "Resource":
                        // The requirement is wrapped as a single-entry PlayerResources. Only the
                        // shortfall that IsResourcesEnough reports is granted, one command per
                        // missing key.
                        var instantTransactionResource = PlayerResources.Create(
                            new Dictionary<string, int>() {
                                { product.id, product.amount }});

                        PlayerResources missingResources;
                        if (!_playerModel.IsResourcesEnough(instantTransactionResource, out missingResources))
                        {
                            foreach (var missingResource in missingResources)
                            {
                                wasProducts.Add(missingResource.Key, missingResource.Value);
                                _sharedLogic.Commands.TutorialCorrectPlayerState("Resource", missingResource.Key, missingResource.Value);
                            }
                        }
                        break;
                    case "Consumable":
                        ConsumableState playerConsumable;
                        // For example, needing 5 and owning 2 grants 3, not owning any grants 5,
                        // and owning 5 or more grants nothing.
                        int netAmount = 0;
                        if(!_sharedLogic.Data.self.player.consumables.TryGetValue(product.id, out playerConsumable))
                        {
                            netAmount = product.amount;
                        }
                        else if (playerConsumable.amount < product.amount)
                        {
                            netAmount = product.amount - playerConsumable.amount;
                        }

                        if (netAmount > 0)
                        {
                            _sharedLogic.Commands.TutorialCorrectPlayerState("Consumable", product.id, netAmount);
                            wasProducts.Add(product.id, netAmount);
                        }
                        break;
                    case "Energy":
                        // For example, needing 10 with 4 energy grants 6. The same difference is
                        // recorded in wasProducts.
                        if(_energyModel.Amount < product.amount)
                        {
                            _sharedLogic.Commands.TutorialCorrectPlayerState("Energy", product.id, product.amount - _energyModel.Amount);
                            wasProducts.Add(product.id, product.amount - _energyModel.Amount);
                        }
                        break;
                    case "Upgrade":
                        // The upgrade definition gives the weapon it belongs to and the slot type
                        // it occupies.
                        var upgradeMetadata = _sharedLogic.Defs.weaponUpgrades[product.id];

                        // The weapon is granted first if the player does not own it.
                        if (!_sharedLogic.Data.self.player.ownedWeapons.ContainsKey(upgradeMetadata.weaponId))
                        {
                            _sharedLogic.Commands.TutorialCorrectPlayerState("Weapon", upgradeMetadata.weaponId, 1);
                            wasProducts.Add(upgradeMetadata.weaponId, 1);
                        }

                        // The weapon is read from player data right after any grant command above.
                        var owenedWeapon = _sharedLogic.Data.self.player.ownedWeapons[upgradeMetadata.weaponId];
                        OwnedUpgrade upg;
                        // The upgrade is granted unless the weapon's slot for this upgrade type
                        // already holds exactly this upgrade id. An empty slot or a different
                        // upgrade both trigger the grant.
                        if (!owenedWeapon.upgrades.TryGetValue(upgradeMetadata.type, out upg) || upg.upgradeId != product.id)
                        {
                            _sharedLogic.Commands.TutorialCorrectPlayerState("Upgrade", product.id, 1);
                            wasProducts.Add(product.id, 1);
                        }
                        break;
                    case "Weapon":
                        // A single copy is granted only when the weapon is not already owned.
                        if (!_sharedLogic.Data.self.player.ownedWeapons.ContainsKey(product.id))
                        {
                            _sharedLogic.Commands.TutorialCorrectPlayerState("Weapon", product.id, 1);
                            wasProducts.Add(product.id, 1);
                        }
                        break;
                }
            }
        }
    }
}
