using IXRIRIX.Common;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.Presenters;

namespace IntegratorX.Shared
{
    /// <summary>Which view a pass of the program starts with.</summary>
    public static class AppStarter
    {
        /// <summary>
        /// The product-code view while no code is known (or a new one is asked for with
        /// --newaccesscode); with a known code the splash on the first pass (it discovers the code
        /// while it shows) and the login view after a soft restart.
        /// </summary>
        public static string PickStartupViewRole()
        {
            if (!new ProductCodeDiscovery().IsProductCodeKnown || (UcEnvironment.NewAccessCode && UcEnvironment.CanChangeProductCode))
                return ViewRole.ProductCode;

            return UcEnvironment.IsFirstRestart ? ViewRole.Splash : ViewRole.Login;
        }
    }
}
