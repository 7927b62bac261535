/*
 * Mouse buttons, numbered like the DOM MouseEvent.button property; Unknown otherwise.
 */
namespace MyWebWindow
{
    public enum MouseButton
    {
        Unknown=-1,
        Left=0,
        Wheel=1,
        Right=2,
        Back=3,
        Forward=4
    }
}
