/*
 * Keeps a time-ordered queue of pending weapon and upgrade deliveries, built from the player's
 * owned weapons, and checks it every frame against the time provider. Start injects dependencies,
 * subscribes to collection changes and scans every weapon and its upgrades. Items whose delivery
 * has already ended are finished at once, and the rest are queued by end time. Update finishes the
 * earliest entry once its time passes. State-change handlers raise the delivered events when an
 * item turns Ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using elravan.clientapi;
using evtedor.slapi.stateTypes;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;

namespace MH
{
	/// <summary>
	/// String values compared against the stateId of weapon and upgrade states.
	/// </summary>
	public class ItemStateId
	{
		public const string Ready = "Ready";
		public const string Delivering = "Delivering";
	}
	
	public class DeliveryNotification : MonoBehaviour
	{
		[Dependency]
		private ISharedLogic _sharedLogic;
		
		[Dependency]
		private Elravan.Common.TimeProvider _timeProvider; 

		/// <summary>
		/// Pending deliveries keyed by end time, so the first entry is always the soonest one.
		/// </summary>
		private SortedDictionary<long, string> _deliveries;
		private DispatchingDictionary<string, OwnedWeapon, OwnedWeapon> _weapons;
		/// <summary>
		/// End time that Update is waiting for; 0 means none is cached, and any code that changes
		/// the queue sets it to 0 so the earliest key is read again.
		/// </summary>
		private long _nextTime;
		
		public Action<string> OnWeaponDelivered = (id) => { };
		public Action<string, string> OnUpgradeDelivered = (weaponId, upgradeType) => { };

		void Start ()
		{
			_deliveries = new SortedDictionary<long, string> ();
			
			// Fills the [Dependency] fields, so it must run before _sharedLogic is read below.
			ContainerHolder.Container.BuildUp(this);
			
			_sharedLogic.Data.self.player.ownedWeaponsChanged += OnOwnedWeaponsChanged;
			UpdateWeapons ();
		}

		void Update ()
		{
			if (_nextTime == 0)
			{
				if (_deliveries.Count > 0)
				{
					_nextTime = _deliveries.ElementAt (0).Key;
				}
				else
					return;
			}

			var currentTime = _timeProvider.GetTime ();
			// For example, with queued end times 100 and 250 and a current time of 120, the entry
			// at 100 is removed and finished, and the next frame caches 250.
			if (currentTime > _nextTime)
			{
				string itemId;
				if (_deliveries.TryGetValue (_nextTime, out itemId))
				{
					_deliveries.Remove (_nextTime);
					FinishDelivery (itemId);
				}

				// Reset even when the entry was already removed by OnItemStateChanged, so the next
				// frame re-reads the earliest key.
				_nextTime = 0;
			}
		}

		private void OnDestroy ()
		{
			_sharedLogic.Data.self.player.ownedWeaponsChanged -= OnOwnedWeaponsChanged;
			_weapons.ItemChanged -= OnOwnedWeaponItemChanged;
		}

		private void UpdateWeapons ()
		{
			_weapons = _sharedLogic.Data.self.player.ownedWeapons;
			var currentTime = _timeProvider.GetTime ();
			foreach (var owened in _weapons)
			{
				string weaponId = owened.Key;
				var state = owened.Value.state;
				
				owened.Value.stateChanged += (state1) => OnItemStateChanged (weaponId, state1);
				
				if (state.stateId == ItemStateId.Delivering)
				{
					// A delivery whose end time has already passed is finished straight away
					// instead of being queued.
					if (state.endTime <= currentTime)
						_sharedLogic.Commands.FinishDeliveringWeapon (weaponId, false);
					else
						AddDelivery (state.endTime, weaponId);
				}
				
				UpdateUpgrades (weaponId);
			}
			_weapons.ItemChanged += OnOwnedWeaponItemChanged;
			_nextTime = 0;
		}

		private void OnOwnedWeaponsChanged (DispatchingDictionary<string, OwnedWeapon, OwnedWeapon> ownedWepons)
		{
			// The queue is rebuilt from scratch for the replaced collection.
			_deliveries.Clear ();
			_weapons.ItemChanged -= OnOwnedWeaponItemChanged;
			UpdateWeapons ();
		}

		private void OnOwnedWeaponItemChanged (string weaponId, OwnedWeapon weapon)
		{
			if (_weapons.ContainsKey (weaponId))
			{
				if (weapon.state.stateId == ItemStateId.Delivering)
				{
					if (weapon.state.endTime < _timeProvider.GetTime ())
					{
						_sharedLogic.Commands.FinishDeliveringWeapon (weaponId, false);
					}
					else
					{
						AddDelivery (weapon.state.endTime, weaponId);
						_nextTime = 0;
					}
				}
				
				UpdateUpgrades (weaponId);
				weapon.stateChanged += (state) => OnItemStateChanged (weaponId, state);
			}
		}
		
		private void UpdateUpgrades(string weaponId)
		{
			OwnedWeapon weapon;
			if (_weapons.TryGetValue (weaponId, out weapon))
			{
				foreach (var upgrade in weapon.upgrades)
				{
					UpdateUpgrade (weaponId, upgrade.Key);
				}
				// Upgrades added or changed later are checked again through UpdateUpgrade.
				weapon.upgrades.ItemChanged += (upgradeType, upgrade) => OnUpgradeItemChanged (weaponId, upgradeType);
			}
		}
		
		private void UpdateUpgrade(string weaponId, string upgradeType)
		{
			OwnedWeapon weapon;
			if (!_weapons.TryGetValue (weaponId, out weapon))
				return;
			
			OwnedUpgrade upgrade;
			if (!weapon.upgrades.TryGetValue (upgradeType, out upgrade))
				return;

			if (upgrade.state.stateId == ItemStateId.Delivering)
			{
				if (upgrade.state.endTime < _timeProvider.GetTime())
				{
					_sharedLogic.Commands.FinishDeliveringUpgrade (weaponId, upgrade.upgradeId, false);
				}
				else
				{
					AddDelivery (upgrade.state.endTime, upgrade.upgradeId);
					_nextTime = 0;
				}
			}

			upgrade.stateChanged += (state) => OnItemStateChanged (upgrade.upgradeId, state);
		}

		private void OnUpgradeItemChanged (string weaponId, string upgradeType)
		{
			UpdateUpgrade (weaponId, upgradeType);
		}

		private void AddDelivery (long endTime, string itemId)
		{
			// Equal end times are moved one tick later so each item keeps its own key.
			while (_deliveries.ContainsKey (endTime))
			{
				if (_deliveries[endTime] == itemId)
					return;
				endTime++;
			}
			_deliveries.Add (endTime, itemId);
		}

		private void OnItemStateChanged (string itemId, ItemState state)
		{
			if (state.stateId == ItemStateId.Ready)
			{
				InvokeDelivery (itemId);
				// Only the first queue entry holding this id is removed, and the loop stops right
				// after Remove.
				for (int i = 0; i < _deliveries.Count; i++)
				{
					var pair = _deliveries.ElementAt (i);
					if (pair.Value == itemId)
					{
						_deliveries.Remove (pair.Key);
						break;
					}
				}
			}

			_nextTime = 0;
		}

		private void InvokeDelivery(string itemId)
		{
			ApplyChanges (itemId, 
				(weaponId) => OnWeaponDelivered.Invoke (weaponId),
				(weaponId, upgradId) => OnUpgradeDelivered.Invoke (weaponId, upgradId));
		}

		/// <summary>
		/// Called from Update when a queued end time passes, always with speedUp left as false.
		/// </summary>
		private void FinishDelivery(string itemId, bool speedUp = false)
		{
			ApplyChanges (itemId,
				(weaponId) => _sharedLogic.Commands.FinishDeliveringWeapon (itemId, speedUp),
				(weaponId, upgradeId) => _sharedLogic.Commands.FinishDeliveringUpgrade (weaponId, upgradeId, speedUp));
		}
		
		/// <summary>
		/// Treats itemId first as a weapon key, then as the upgradeId of any owned weapon's
		/// upgrade, and runs only the first matching action; an id that matches nothing does
		/// nothing.
		/// </summary>
		private void ApplyChanges(string itemId, Action<string> weaponAction, Action<string, string> upgradeAction)
		{
			foreach (var owened in _weapons)
			{
				if (owened.Key == itemId)
				{
					if (weaponAction != null)
						weaponAction.Invoke (itemId);
					return;
				}

				if (owened.Value.upgrades.Any (upgrade => itemId == upgrade.Value.upgradeId))
				{
					if (upgradeAction != null)
						upgradeAction.Invoke (owened.Key, itemId);
					return;
				}
			}
		}
	}
}
