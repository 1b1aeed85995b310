/*
 * Plays the current story. It spawns the story character under the SpawnPoint-tagged object, then
 * shows the lines one speech bubble at a time. Each bubble's close callback opens the next, and
 * the last one reports the story finished.
 */
using MH;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;
using evtedor.slapi.defTypes;
using UnityDI;
using UnityEngine;

public class StoryController : GuiController
{
    [Dependency]
    private StoriesManager _episodeManager;

    #region System
    private void Start()
    {
        ContainerHolder.Container.BuildUp(this);
        var spawnPoint = GameObject.FindGameObjectWithTag("SpawnPoint");
        ResourceStorage.Instance.TryGet<GameObject>(_episodeManager.currentStory.characterName,
        prefab =>
        {
            spawnPoint.InstantiateAsChild<Hostage>(prefab).Init(true);
        });
        ShowStep(0);
    }
    #endregion

    private void ShowStep(int id)
    {
        var speachBubble = _GuiManager.Show<SpeachBubble>(DisplayMode.Popup);
        var story = _episodeManager.currentStory;
        // With three lines, ids 0 and 1 show the arrow and chain on; id 2 does not, and closing it
        // finishes the story.
        var hasNext = id < (story.lines.Length - 1);
        speachBubble.Init(story.lines[id].TryGet(), hasNext, () =>
        {
            if (hasNext)
                ShowStep(id + 1);
            else
                _episodeManager.OnStoryFinished();
        });
    }

    public void Skip()
    {
        _episodeManager.OnStoryFinished();
    }
}
