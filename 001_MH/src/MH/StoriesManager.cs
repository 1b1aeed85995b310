/*
 * Holds the story to play in the episode scene and what to do when it ends; whoever starts a story
 * sets both before loading the episode.
 */
using System;
using evtedor.slapi.defTypes;

namespace MH
{
    public class StoriesManager
    {
        public StoryDef currentStory;

        public Action OnStoryFinished = () => { };
    }
}
