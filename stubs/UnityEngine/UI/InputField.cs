// Stand-in for Unity UI's InputField: the text that the player types.
namespace UnityEngine.UI
{
    public class InputField : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public bool interactable { get; set; } = true;
    }
}
