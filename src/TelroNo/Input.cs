/*
 * Passes button-down queries straight to Unity's Input under the same name.
 */
namespace TelroNo
{
    public static class Input
    {
        public static bool GetButtonDown(string buttonName)
        {
            return UnityEngine.Input.GetButtonDown(buttonName);
        }
    }
}
