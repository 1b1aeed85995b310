// Stand-in for the engine's UnityEngine.SceneManagement (scenes are the host's registered builders, Headless.Host) and
// UnityEngine.Assertions.
using UnityEngine.Headless;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;
        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { m_Name = Application.loadedLevelName }; }
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>A failed assertion is logged, as the engine's development builds do.</summary>
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) Debug.Write(LogType.Assert, "Assertion failed. Value was False", null); }
    }
}
