/*
 * Kinds of message box a platform can display: informational or error.
 */
namespace MyWebWindow.Native
{
    public enum MessageBoxType
    {
        Information,
        Error
    }
}
