namespace RENRELOR
{
    /// <summary>
    /// The map that the battle is played on; a finished scene load is sent as LoadMapComplete.
    /// </summary>
    public class SceneManager : StaticBehaviour, ISceneManager
    {
        public override StaticType StaticType { get { return StaticType.SceneManager; } }

        public MapInfo CurrentMap { get; set; } = new MapInfo();

        protected override void Awake()
        {
            base.Awake();
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
        {
            Event(Message.LoadMapComplete, scene.name);
        }
    }
}
