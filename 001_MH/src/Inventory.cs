/*
 * Booster counter panel that injects its shared-logic dependency on Start. After that, every
 * frame, it reads the player's consumables and writes the amounts for four fixed keys into four
 * text fields.
 */
using elravan.clientapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{

    [SerializeField] private Text _damageUpCount;
    [SerializeField] private Text _slowCount;
    [SerializeField] private Text _visionCount;
    [SerializeField] private Text _saveCount;

    [Dependency]protected Evtedor.SharedLogic.ISharedLogic SharedLogic;

    private void Start()
    {
        MH.ContainerHolder.Container.BuildUp(this);
    }

    private void Update()
    {
        // The player's consumables are fetched again each frame, so the counts follow purchases
        // and use without any event subscription.
        DispatchingDictionary<string, ConsumableState, ConsumableState> _data = SharedLogic.Data.GetPlayer().consumables;

        // A consumable the player has none of is missing from the map and counts as 0.
        ConsumableState item;
        // INCREASE DAMAGE

        _data.TryGetValue("damage_boost", out item);
        _damageUpCount.text = (item != null ? item.amount : 0).ToString();

        // EXTRA VISION
        _data.TryGetValue("extra_vision", out item);
        _visionCount.text = (item != null ? item.amount : 0).ToString();

        // SLOW TIME
        _data.TryGetValue("time_slow", out item);
        _slowCount.text = (item != null ? item.amount : 0).ToString();

        // PRESERVE PROGRESS
        _data.TryGetValue("save_progress", out item);
        _saveCount.text = (item != null ? item.amount : 0).ToString();
    }
}
