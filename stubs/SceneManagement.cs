// Stand-in for UnityEngine.SceneManagement: LoadScene is carried out at the end of the frame, when
// the old scene's objects go and sceneLoaded lets the host build the new one.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string activeName = "";

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            StandIn.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeName };
        }

        internal static void Loaded(string sceneName)
        {
            activeName = sceneName;
            Console.WriteLine("scene " + sceneName);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            activeName = "";
            sceneLoaded = null;
        }
    }
}
