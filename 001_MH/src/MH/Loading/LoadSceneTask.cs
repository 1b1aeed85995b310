/*
 * Loads a Unity scene by name and completes once it is in place.
 */
using System.Collections;
using UnityEngine;

namespace MH
{
    /// <summary>
    /// Loads the named scene asynchronously and copies the load's progress into Progress each
    /// frame; with a null or empty name it fails at once with code LOAD_SCENE.
    /// </summary>
    public class LoadSceneTask : LoadingTask
    {
        private readonly string _sceneName;

        public LoadSceneTask(string sceneName)
        {
            _sceneName = sceneName;
        }

        public override int Weight
        {
            get { return 5; }
        }

        public override string LoadingText
        {
            get { return _sceneName; }
        }

        public override void Start()
        {
            if (string.IsNullOrEmpty(_sceneName))
            {
                Fail("No scene to load", "LOAD_SCENE");
                return;
            }
            Run(Load());
        }

        private IEnumerator Load()
        {
            var operation = Application.LoadLevelAsync(_sceneName);
            while (!operation.isDone)
            {
                Progress = operation.progress;
                yield return null;
            }
            // One more frame passes after the load is done, so the next step starts a frame after
            // the scene is in place.
            yield return null;
            Finish();
        }
    }
}
