/*
 * Sets up a mission scene on demand. Init instantiates the serialized prefabs, injects
 * dependencies and shows the in-game HUD. It then instantiates the current mission's scene preset
 * from ResourceStorage and initialises the main UI context. OnDestroy destroys the instantiated
 * prefabs.
 */
using System.Collections.Generic;
using MH.AI;
using Elravan.Gui;
using Elravan.Resources;
using Evtedor;
using Evtedor.Gui;
using evtedor.slapi.defTypes;
using UnityEngine;

namespace MH
{
	public class Spawner : MonoBehaviour
	{
		[SerializeField]
		private List<GameObject> _prefabs;

		[UnityDI.Dependency]
		private GuiManager _guiManagerComponent;
		[UnityDI.Dependency]
		private MainContext _mainUiContext;
		[UnityDI.Dependency]
		private Evtedor.SharedLogic.ISharedLogic _sharedLogic;

		private List<Object> _spawned;

		public void Init()
		{
			// This check runs before any prefab is instantiated, so a Player-tagged object found
			// here was already in the scene.
			CheckGhostPlayerBug();
			_spawned = new List<Object>();
			foreach (GameObject prefab in _prefabs)
			{
				_spawned.Add(prefab.Instantiate());
			}
			// Injection follows prefab instantiation and comes before the first use of injected
			// fields.
			ContainerHolder.Container.BuildUp(this);
			_guiManagerComponent.Show<IngameHUD>();
			MissionPresetDef currMissionPresetDef = SharedLogicUtils.GetCurrentMissionPreset(_sharedLogic);
			GameObject location = ResourceStorage.Instance.Get<GameObject>(currMissionPresetDef.scenePresetName).Asset;
			if (location != null)
			{
				location.Instantiate();
				// Waypoints are preloaded only after a location was created.
				AirWaypoint.PreloadWaypoints();
			}
			else
			{
				Debug.LogWarning("Can't instantiate sceneSet");
			}
			_mainUiContext.Init();
		}

		private static void CheckGhostPlayerBug()
		{
			GameObject taggedPlayer = GameObject.FindGameObjectWithTag("Player");
			if (taggedPlayer != null)
			{
				Debug.LogError("Ghost player is detected");
			}
		}

		private void OnDestroy()
		{
			if (_spawned == null)
			{
				return;
			}
			foreach (var o in _spawned)
			{
				((GameObject)o).DestroyWithMaterials();
			}
			_spawned.Clear();
		}

	}
}
