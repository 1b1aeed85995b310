/*
 * Shows one achievement group as a tile and collects what the player has unlocked in it. Init
 * stores the group id, then UpdateImage sets the sprite and lock state, and Process joins the
 * achievement definitions, their levels and the player's achieved levels into ordered Models and
 * Stories maps from name to achieved flag. Setting Locked redraws the tile, and OnClick toggles
 * the list's locked overlay and scrolls to the group. Awake injects both dependencies, which
 * Process and OnClick rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MH.Achievements;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH {
    public class AchievementGroupItem : MonoBehaviour {
        /// <summary>
        /// A model or story equal to this counts as empty and is left out of Models and Stories.
        /// </summary>
        private const string NullVal = "-";
        [Dependency] AchievementList _achievementList;
        [Dependency] ISharedLogic _sharedLogic;

        [SerializeField] Image _image;
        [SerializeField] Sprite[] _sprites;
        [SerializeField] GameObject _lockedIcon;
        public readonly List<AchievementItem> AchievementItems = new List<AchievementItem>();

        bool _locked;

        /// <summary>
        /// Ordered by the achievement's order value and evaluated lazily over the dictionaries
        /// built in Process.
        /// </summary>
        public IOrderedEnumerable<KeyValuePair<string, bool>> Models { get; private set; }
        public IOrderedEnumerable<KeyValuePair<string, bool>> Stories { get; private set; }

        private void Awake() {
            ContainerHolder.Container.BuildUp(this);
        }

        public void OnClick() {
            if (LockedNoProgress) {
                _achievementList.LockedOverlay.Show();
            } else {
                _achievementList.LockedOverlay.Hide();
            }

            _achievementList.ScrollToFirstItem(item => item.AchievementGroupId == GroupId);
        }

        public string GroupId { get; private set; }

        public AchievementGroupItem Init(string spriteName) {
            // Set first because UpdateImage and Process both read GroupId.
            GroupId = spriteName;
            UpdateImage();
            Process();
            return this;
        }

        void Process() {
            var groupAchievements = _sharedLogic.Defs.achievements.Where(a => a.Value.group == GroupId).ToArray();

            var achievementsWithNames =
                (from a in _sharedLogic.Defs.achievementLevels join b in groupAchievements on a.Value.achievementId equals b.Key
                    select new {Group = b.Value.@group, Model = a.Value.unlockBundle, Text = a.Value.unlockText, AchievementId = b.Key, LevelNum = a.Value.level}).ToArray();

            var achievedAchievements =
                _sharedLogic.Data.self.player.achievements.achievedLevels.Where(a => groupAchievements.Select(b => b.Key).Contains(a.Key)).ToArray();
            
            // With no achieved entries for this group, Models and Stories keep their previous
            // values, which are null on the first Init.
            if (!achievedAchievements.Any()) {
                return;
            }
            
            Models = null;
            Stories = null;
            
            // A level counts as achieved when the player's gain collection holds its level number.
            var resultAchievements =
                (from a in achievementsWithNames join b in achievedAchievements on a.AchievementId equals b.Key
                    select new { a.Model, Story = a.Text, Achieved = b.Value.gain.Contains(a.LevelNum), Order = _sharedLogic.Defs.achievements[a.AchievementId].order}).ToArray();
            
            var modelToOrder = new Dictionary<string, int>();
            var storiesToOrder = new Dictionary<string, int>();
            var models = new Dictionary<string, bool>();
            var stories = new Dictionary<string, bool>();
            
            // The first row for a name wins, keeping its flag and order: if bundle m1 unlocks at
            // levels 1 and 2, gain holds only 1, and the level 1 row comes first, m1 maps to true.
            foreach (var resultAchievement in resultAchievements) {
                if (!string.IsNullOrEmpty(resultAchievement.Model) && resultAchievement.Model != NullVal) {
                    if (!models.ContainsKey(resultAchievement.Model)) {
                        models.Add(resultAchievement.Model, resultAchievement.Achieved);
                        modelToOrder.Add(resultAchievement.Model, resultAchievement.Order);
                    }
                }
                if (!string.IsNullOrEmpty(resultAchievement.Story) && resultAchievement.Story != NullVal) {
                    if (!stories.ContainsKey(resultAchievement.Story)) {
                        stories.Add(resultAchievement.Story, resultAchievement.Achieved);
                        storiesToOrder.Add(resultAchievement.Story, resultAchievement.Order);
                    }
                }
            }
            // OrderBy is stable, so names with equal order keep their insertion order.
            Models = models.OrderBy(kvp => modelToOrder[kvp.Key]);
            Stories = stories.OrderBy(kvp => storiesToOrder[kvp.Key]);
        }
        
        void UpdateImage() {
            // Null when no sprite name equals GroupId.
            _image.sprite = _sprites.FirstOrDefault(s => s.name == GroupId);
            _lockedIcon.SetActive(LockedNoProgress);
            _image.enabled = !LockedNoProgress;
        }

        public bool TopGroup {
            get {
                // Top groups never count as LockedNoProgress, so they never show the lock icon or
                // the overlay.
                return GroupId.Contains("group1_");
            }
        }

        public bool LockedNoProgress {
            get {
                return Locked && !TopGroup;
            }
        }
        
        public bool Locked {
            get { return _locked; }
            set {
                _locked = value;
                UpdateImage();
            }
        }
    }
}
