// Stand-in for Unity's SceneManager: a load makes the scene the active one and tells sceneLoaded;
// the host's part builds the scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            active = new Scene { name = sceneName };
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }
    }
}
