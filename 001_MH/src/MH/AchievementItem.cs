/*
 * One achievement level in the achievements list: its text, whether the player reached it, and a
 * claim button while its award is reached but not yet claimed; claiming sends the award command.
 */
using System.Linq;
using Elravan.Locale;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class AchievementItem : MonoBehaviour
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [SerializeField]
        private Text _text;

        [SerializeField]
        private GameObject _achievedMark;

        [SerializeField]
        private Button _claimButton;

        public string AchievementGroupId { get; private set; }
        public string AchievementId { get; private set; }
        public int Level { get; private set; }

        public void Init(string groupId, string achievementId, int level, string text)
        {
            // Dependencies are injected here so that _sharedLogic is set before UpdateState reads
            // it.
            ContainerHolder.Container.BuildUp(this);
            AchievementGroupId = groupId;
            AchievementId = achievementId;
            Level = level;
            _text.text = Locale.TryGet(text);
            UpdateState();
        }

        public void UpdateState()
        {
            var achievedLevels = _sharedLogic.Data.self.player.achievements.achievedLevels;
            bool achieved = false, claimed = false;
            // A level counts as achieved when its number is in gain, and as claimed when it is in
            // claimed. A missing entry or a null array counts as neither.
            if (achievedLevels.ContainsKey(AchievementId))
            {
                var state = achievedLevels[AchievementId];
                achieved = state.gain != null && state.gain.Contains(Level);
                claimed = state.claimed != null && state.claimed.Contains(Level);
            }
            _achievedMark.SetActive(achieved);
            // For example, with gain [1,2] and claimed [1], level 2 shows its button and level 1
            // shows only the mark.
            _claimButton.gameObject.SetActive(achieved && !claimed);
        }

        public void OnClaimClick()
        {
            _sharedLogic.Commands.ClaimAward(AchievementId, Level);
            // The state is read again after the command, so the button hides once the claim is
            // recorded.
            UpdateState();
        }
    }
}
