namespace RENRELOR
{
    public static class Loading
    {
        public static void GoToLoadingScene()
        {
            // Loads by name, so a scene called Loading must be in the build.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }
    }
}
