/*
 * Loads the current mission's hostage prefab and spawns it as a child, keeping the spawn object
 * hidden until the "StartMission" trigger and hiding it again on "MissionResult". Dependencies are
 * injected at the start of Start, so nothing here can use them earlier.
 */
using MH;
using MH.Trigger;
using Elravan.Resources;
using Elravan.SharedLogic;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;

public class HostageSpawn : MonoBehaviour
{
	[Dependency]
	private ISharedLogic _sharedLogic;
	[Dependency]
	private TriggerManager _triggerManager;

	private void Start()
	{
		ContainerHolder.Container.BuildUp(this);
		string missionId = _sharedLogic.Data.self.currentMissionId;
		string hostageBundleName = _sharedLogic.Defs.missions[missionId].hostageBundleName;
		
		// The callback parents the hostage under this object, so the hostage follows this object's
		// active state.
		ResourceStorage.Instance.TryGet<GameObject>(hostageBundleName, HostageLoaded);

		gameObject.SetActive(false);

		_triggerManager.OnTrigger += OnTrigger;
	}

	private void HostageLoaded(GameObject prefab)
	{
		var hostage = gameObject.InstantiateAsChild<Hostage>(prefab);
		hostage.Init(false);
	}

	private void OnTrigger(string trigger)
	{
		if(trigger == "StartMission")
			gameObject.SetActive(true);

		if(trigger == "MissionResult")
			gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		// The null check covers destruction before Start injected the manager.
		if(_triggerManager != null) _triggerManager.OnTrigger -= OnTrigger;
	}
}
