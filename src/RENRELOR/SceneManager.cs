namespace RENRELOR
{
    /// <summary>
    /// The map that the battle is played on.
    /// </summary>
    public class SceneManager : StaticBehaviour, ISceneManager
    {
        public override StaticType StaticType { get { return StaticType.SceneManager; } }

        public MapInfo CurrentMap { get; set; } = new MapInfo();
    }
}
