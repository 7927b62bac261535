/*
 * Gives platform info without any lookup: an empty phone number in a task that is already
 * complete, and a default ScreenInfo.
 */
using System.Threading.Tasks;

namespace CrmAddins.Telleren
{
    using IXRIRIX.Common.Platform;

    internal class TellerenCapability : ICapability, IPlatformInfoCapability
    {
        public Task<string> GetMyPhoneNumber()
        {
            // Return empty string if not found
            return Task.FromResult("");
        }

        public ScreenInfo GetScreenInfo()
        {
            return new ScreenInfo();
        }
    }
}
