/*
 * Moves each child to the position of the slot named by its MissionItemController's SlotId. A
 * change to the rect's size sets a dirty flag, and the next LateUpdate realigns once and clears
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotItemAligner : UIBehaviour
{
    [SerializeField]
    private Transform[] _slots;

    private bool _isDirty = true;

    private void LateUpdate()
    {
        if (_isDirty == false)
            return;

        base.OnRectTransformDimensionsChange();

        // Only the first _slots.Length children are moved, and each child indexes _slots by its
        // SlotId, not by i.
        for (int i = 0; i < transform.childCount && i < _slots.Length; ++i)
        {
            Transform child = transform.GetChild(i);

            MH.MissionItemController item = child.GetComponent<MH.MissionItemController>();
            child.position = _slots[item.SlotId].position;
        }

        _isDirty = false;
    }

    protected override void OnRectTransformDimensionsChange()
    {
        base.OnRectTransformDimensionsChange();
        _isDirty = true;
    }
}
