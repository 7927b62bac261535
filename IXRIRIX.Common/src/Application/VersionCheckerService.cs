namespace IXRIRIX.Common.Application
{
    /// <summary>
    /// The platform's service that looks for newer versions of the program; the program sets it once
    /// at start.
    /// </summary>
    public abstract class VersionCheckerService
    {
        public static VersionCheckerService Current { get; private set; }

        public static void Initialize(VersionCheckerService service)
        {
            Current = service;
        }
    }
}
