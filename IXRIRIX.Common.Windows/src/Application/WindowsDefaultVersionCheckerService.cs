using IXRIRIX.Common.Application;

namespace IXRIRIX.Common.Windows.Application
{
    /// <summary>The version checker of the desktop platform.</summary>
    public class WindowsDefaultVersionCheckerService : VersionCheckerService
    {
    }
}
