/*
 * The achievements screen: one tile per achievement group, the list of every group's levels with
 * their claim buttons, and the models panel with the monsters the selected group unlocked. The
 * list is registered with the container before the tiles are made, because they reach it there.
 */
using System.Linq;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;

namespace MH
{
    public class AchievementsScreen : GuiController
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [SerializeField]
        private AchievementList _achievementList;

        [SerializeField]
        private Transform _groupsContainer;

        [SerializeField]
        private AchievementGroupItem _groupTemplate;

        [SerializeField]
        private DetailsViewBase _modelsView;

        private AchievementGroupItem _selectedGroup;

        private void Start()
        {
            // Dependencies are injected first, because the loop below reads _sharedLogic.
            ContainerHolder.Container.BuildUp(this);
            ContainerHolder.Container.RegisterInstance(_achievementList);

            var achievedLevels = _sharedLogic.Data.self.player.achievements.achievedLevels;
            // Groups are ordered by their achievements' order. Distinct keeps each group's first
            // occurrence, so a group's place is set by its lowest-ordered achievement.
            var groups = _sharedLogic.Defs.achievements.Values
                .OrderBy(a => a.order).Select(a => a.group).Distinct().ToList();
            foreach (var groupId in groups)
            {
                var group = (AchievementGroupItem)Instantiate(_groupTemplate);
                group.transform.SetParent(_groupsContainer, false);
                group.Init(groupId);
                var groupAchievements = _sharedLogic.Defs.achievements.Where(a => a.Value.group == groupId).OrderBy(a => a.Value.order);
                // A group is locked when none of its achievements has an entry with at least one
                // gained level.
                group.Locked = !groupAchievements.Any(a => achievedLevels.ContainsKey(a.Key) && achievedLevels[a.Key].gain.Length > 0);
                foreach (var achievement in groupAchievements)
                {
                    // Each level becomes one item in the single shared list. Items are added by
                    // group, then achievement, then ascending level.
                    var levels = _sharedLogic.Defs.achievementLevels.Values
                        .Where(l => l.achievementId == achievement.Key).OrderBy(l => l.level);
                    foreach (var level in levels)
                    {
                        var item = _achievementList.AddItem();
                        item.Init(groupId, achievement.Key, level.level, level.text);
                        group.AchievementItems.Add(item);
                    }
                }
                // The first group created becomes the selection, so the models button has a group
                // before any click.
                if (_selectedGroup == null)
                {
                    _selectedGroup = group;
                }
            }
        }

        public void SelectGroup(AchievementGroupItem group)
        {
            // The selection is recorded before the group's own click handling runs.
            _selectedGroup = group;
            group.OnClick();
        }

        public void OnModelsClick()
        {
            if (_selectedGroup != null)
            {
                _modelsView.Show(_selectedGroup.Models);
            }
        }

        public void OnCloseClick()
        {
            Close();
        }

        public override bool OnAndroidBackButton()
        {
            // The Android back button closes the screen just as the close button does, and the
            // method returns true.
            Close();
            return true;
        }
    }
}
