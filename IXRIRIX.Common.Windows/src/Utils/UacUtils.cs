using System.Security.Principal;

namespace IXRIRIX.Common.Windows.Utils
{
    public static class UacUtils
    {
        /// <summary>True when the process runs with administrator rights (elevated); on Mono: as root.</summary>
        public static bool IsUserAdministrator()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }
}
