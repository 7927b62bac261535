using IXRIRIX.Common.Core;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using UC.Domain;
using UC.Domain.Managers;

namespace IntegratorX.Shared
{
    /// <summary>
    /// Opens the dialer with a text filled in: the number prompt of the platform; the number
    /// confirmed is called from the preferred endpoint.
    /// </summary>
    public class NotificationManager : INotificationManager
    {
        private readonly UcSession _session;

        public NotificationManager(UcSession session)
        {
            _session = session;
        }

        public async void ComposeCall(string text)
        {
            try
            {
                var number = await IXRIRIX.Common.Platform.Platform.Current.ShowInputDialog((string)(TranslatedString)"Call", (string)(TranslatedString)"Number", text);
                if (!number.IsNullOrEmpty())
                    await _session.MergedCallHub.MakeCall((PreparedNumber)number, _session.DeviceHub.PreferredDialingEndpointOrDefault);
            }
            catch (System.Exception e)
            {
                Logger.Exception(e);
            }
        }
    }
}
