using System;

namespace IXRIRIX.Presentation
{
    /// <summary>
    /// How the client talks to the phone system (BroadWorks XSI over HTTP events or over the CTI
    /// channel).
    /// </summary>
    public enum ConnectionMethod
    {
        Http,
        Cti,
    }

    /// <summary>
    /// Which directory holds the user's colleagues.
    /// </summary>
    public enum DirectoryMode
    {
        Enterprise,
        Group,
    }

    /// <summary>
    /// The choices the login view offers in its advanced pane. Two spellings are used for each.
    /// </summary>
    [Flags]
    public enum LoginAdvancedOptions
    {
        None = 0,
        ConnectionMethod = 1,
        CanSelectConnectionMethod = ConnectionMethod,
        DirectoryMode = 2,
        CanSelectMode = DirectoryMode,
    }
}
