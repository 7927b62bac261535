/*
 * Satisfies the platform interface by handing every call and property read to the shared default
 * Windows platform, held in one field set when the object is built. The encryption key is the only
 * member answered here, as a constant string. Dialog methods return the Windows platform's tasks
 * as they are, so callers await the underlying dialogs directly.
 */
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Windows.Platform;
using IXRIRIX.Common.Localization;

namespace CrmAddins.Telleren
{
    internal class TellerenPlatform : IPlatform
    {
        public string EncryptionKey => "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Taken from WindowsPlatform.Default at construction; all forwarded members go through
        /// this one reference.
        /// </summary>
        private readonly WindowsPlatform _win = WindowsPlatform.Default;
        internal TellerenPlatform()
        { }

        public ICapability GetCapability(PlatformCapabilityKind kind)
        {
            // Casting to IPlatform calls the interface members, which also reaches them if
            // WindowsPlatform implements them explicitly.
            return ((IPlatform)_win).GetCapability(kind);
        }

        public bool IsAppInstalled(PlatformApp app)
        {
            return ((IPlatform)_win).IsAppInstalled(app);
        }

        public void OpenUrlInBrowser(string url)
        {
            ((IPlatform)_win).OpenUrlInBrowser(url);
        }

        public void OpenFile(string fileName)
        {
            ((IPlatform)_win).OpenFile(fileName);
        }

        public string LocateResource(string resource)
        {
            return ((IPlatform)_win).LocateResource(resource);
        }

        public Task<string> ShowInputDialog(string title, string prompt, string initialValue)
        {
            return ((IPlatform)_win).ShowInputDialog(title, prompt, initialValue);
        }

        /// <summary>
        /// The OkCancel default only applies to calls made through this class's type; calls through
        /// IPlatform use the interface's own default.
        /// </summary>
        public Task<DialogResult> ShowQuestionDialog(
            string title,
            string prompt,
            DialogStyle style = DialogStyle.OkCancel)
        {
            return ((IPlatform)_win).ShowQuestionDialog(title, prompt, style);
        }

        public Task ShowInfoDialog(string title, string prompt)
        {
            return ((IPlatform)_win).ShowInfoDialog(title, prompt);
        }

        public Task ShowError(string title, string prompt)
        {
            return ((IPlatform)_win).ShowError(title, prompt);
        }

        public void MailTo(string to, string subject, string body)
        {
            ((IPlatform)_win).MailTo(to, subject, body);
        }

        public void Register()
        {
            ((IPlatform)_win).Register();
        }

        public void Abort()
        {
            ((IPlatform)_win).Abort();
        }

        /// <summary>
        /// These properties are read from the Windows platform on each access rather than stored.
        /// </summary>
        public RuntimePlatformKind Kind => ((IPlatform)_win).Kind;

        public Language Language => ((IPlatform)_win).Language;

        public string UserIdentity => ((IPlatform)_win).UserIdentity;

        public string Id => ((IPlatform)_win).Id;

        public string StartupPath => ((IPlatform)_win).StartupPath;
    }
}
