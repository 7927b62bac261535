using System.Threading.Tasks;
using Addin.DialingHelper;
using Addin.DialingHelper.X;
using Xunit;

namespace Integrator.Tests.Addins
{
    /// <summary>The Dialing Helper add-in (023) switching an integration through IntegratorHelper.exe beside it.</summary>
    public class DialingHelperTests
    {
        /// <summary>
        /// Both directions of Enable are covered, each followed by CheckEnabled, and the test ends
        /// with the TellSite integration disabled.
        /// </summary>
        [Fact]
        public async Task CallToHandler_IsEnabled_Checked_AndDisabled_ThroughIntegratorHelper()
        {
            var addin = new XDialingHelperAddin();
            await addin.Enable(true, DialingHelperKind.TellSite);
            Assert.True(await addin.CheckEnabled(DialingHelperKind.TellSite));
            await addin.Enable(false, DialingHelperKind.TellSite);
            Assert.False(await addin.CheckEnabled(DialingHelperKind.TellSite));
        }
    }
}
