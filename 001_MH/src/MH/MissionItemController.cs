/*
 * One mission marker on a region page, placed at its map slot. It shows whether it is selected,
 * and a click reports its mission id through OnMissionSelected.
 */
using System;
using UnityEngine;

namespace MH
{
    public class MissionItemController : MonoBehaviour
    {
        [SerializeField]
        private GameObject _selectedMark;

        public event Action<string> OnMissionSelected = missionId => { };

        public string MissionId { get; private set; }

        public int SlotId { get; private set; }

        public void Init(string missionId, int slotId, bool isSelected)
        {
            MissionId = missionId;
            SlotId = slotId;
            UpdateMission(isSelected);
        }

        public void UpdateMission(bool isSelected)
        {
            _selectedMark.SetActive(isSelected);
        }

        public void OnClick()
        {
            OnMissionSelected(MissionId);
        }
    }
}
