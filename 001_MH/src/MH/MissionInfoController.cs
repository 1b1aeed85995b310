/*
 * The global map's panel on the selected mission: its name and its energy cost; empty while no
 * mission is selected.
 */
using Elravan.Locale;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class MissionInfoController : MonoBehaviour
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [SerializeField]
        private Text _name;

        [SerializeField]
        private Text _energyCost;

        public void Init()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void UpdateMissionInfo(string missionId)
        {
            if (string.IsNullOrEmpty(missionId) || !_sharedLogic.Defs.missions.ContainsKey(missionId))
            {
                _name.text = string.Empty;
                _energyCost.text = string.Empty;
                return;
            }
            var mission = _sharedLogic.Defs.missions[missionId];
            _name.text = Locale.TryGet(mission.name);
            _energyCost.text = mission.energyCost.ToString();
        }
    }
}
