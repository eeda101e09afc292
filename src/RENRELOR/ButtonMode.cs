/*
 * Tells a button's press (Down) apart from its release (Up).
 */
namespace RENRELOR
{
    public enum ButtonMode
    {
        Down,
        Up
    }
}
