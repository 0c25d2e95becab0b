// The scene manager of the Unity stand-in (UnityEngine.cs): the host applies a pending load.
using System;

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        internal static string[] buildSettings;
        internal static int active;
        internal static int? pending;

        public static Scene GetActiveScene() => new(buildSettings[active], active);
        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(buildSettings, sceneName));
        public static void LoadScene(int sceneBuildIndex) { if (sceneBuildIndex >= 0) pending = sceneBuildIndex; }
    }
}

namespace UnityEngine.Windows { }
