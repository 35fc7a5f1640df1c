/*
 * Enumerates the four states a gradient button can take: normal, highlighted, pressed, disabled.
 */
namespace ccToDoButtonControl
{
    public enum GradientButtonState
    {
        Normal,
        Highlighted,
        Pressed,
        Disabled
    }
}
