using ChromiumHost;

namespace MyWebWindow.WinformsCef
{
    /// <summary>
    /// Starts the browser engine once per program, before the first window: the shared headless
    /// chromium (stubs/ChromiumHost) that every window's browser opens its page in.
    /// </summary>
    public static class CefStarter
    {
        public static void Initialize()
        {
            ChromiumProcess.Start();
        }
    }
}
