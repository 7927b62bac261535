using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Platform
{
    /// <summary>
    /// The platform in force (<see cref="Current"/>). A platform written as a subclass is used as
    /// it is; any other <see cref="IPlatform"/> is wrapped, so that every platform also offers the
    /// helpers below (version, exception and message boxes, file picker).
    /// </summary>
    public class Platform : IPlatform
    {
        private readonly IPlatform _inner;

        /// <summary>
        /// For subclasses. With no inner platform, every member below uses its own fallback.
        /// </summary>
        protected Platform()
        {
        }

        public Platform(IPlatform inner)
        {
            _inner = inner ?? throw new ArgumentNullException(nameof(inner));
        }

        public static Platform Current { get; private set; }

        public static void Initialize(IPlatform platform)
        {
            // A Platform is used as it is, so a subclass is never wrapped a second time.
            Current = platform as Platform ?? new Platform(platform);
        }

        /// <summary>The version of the running program.</summary>
        public virtual Version Version => (Assembly.GetEntryAssembly() ?? typeof(Platform).Assembly).GetName().Version;

        public bool IsMobile() => Kind == RuntimePlatformKind.Android || Kind == RuntimePlatformKind.iOS;

        public virtual Task ShowException(Exception exception, string title)
        {
            Logger.Exception(exception, title);
            // A null exception shows an error with a null message.
            return ShowError(title, exception?.Message);
        }

        public virtual Task ShowMessageBox(string title, string text) => ShowInfoDialog(title, text);

        public virtual Task<string> ShowFilePickerDialog(string initialDirectory, string filter)
        {
            // A missing capability, or one of the wrong type, yields null, which is the same
            // result as a cancelled pick.
            var picker = GetCapability(PlatformCapabilityKind.FilePicker) as IFilePickerCapability;
            return picker == null ? Task.FromResult<string>(null) : picker.PickFile(initialDirectory, filter);
        }

        /// <summary>
        /// The fallback ties the key to the machine and user names. For example, "PC1/anna" changes
        /// when either of those names changes.
        /// </summary>
        public virtual string EncryptionKey => _inner?.EncryptionKey ?? (Id + "/" + UserIdentity);

        public virtual ICapability GetCapability(PlatformCapabilityKind kind) => _inner?.GetCapability(kind);

        public virtual bool IsAppInstalled(PlatformApp app) => _inner?.IsAppInstalled(app) ?? false;

        public virtual void OpenUrlInBrowser(string url)
        {
            if (_inner != null) _inner.OpenUrlInBrowser(url);
            else Process.Start(url);
        }

        public virtual void OpenFile(string fileName)
        {
            if (_inner != null) _inner.OpenFile(fileName);
            else Process.Start(fileName);
        }

        /// <summary>
        /// Without an inner platform, resources are resolved relative to StartupPath.
        /// </summary>
        public virtual string LocateResource(string resource) => _inner != null ? _inner.LocateResource(resource) : Path.Combine(StartupPath, resource);

        public virtual Task<string> ShowInputDialog(string title, string prompt, string initialValue)
            => _inner != null ? _inner.ShowInputDialog(title, prompt, initialValue) : Task.FromResult<string>(null);

        public virtual Task<DialogResult> ShowQuestionDialog(string title, string prompt, DialogStyle style = DialogStyle.OkCancel)
            => _inner != null ? _inner.ShowQuestionDialog(title, prompt, style) : Task.FromResult(DialogResult.None);

        public virtual Task ShowInfoDialog(string title, string prompt)
        {
            if (_inner != null) return _inner.ShowInfoDialog(title, prompt);
            Logger.Info($"{title}: {prompt}");
            return Task.CompletedTask;
        }

        public virtual Task ShowError(string title, string prompt)
        {
            if (_inner != null) return _inner.ShowError(title, prompt);
            Logger.Error($"{title}: {prompt}");
            return Task.CompletedTask;
        }

        public virtual void MailTo(string to, string subject, string body)
        {
            if (_inner != null) _inner.MailTo(to, subject, body);
            else OpenUrlInBrowser($"mailto:{Uri.EscapeDataString(to ?? "")}?subject={Uri.EscapeDataString(subject ?? "")}&body={Uri.EscapeDataString(body ?? "")}");
        }

        public virtual void Register() => _inner?.Register();

        public virtual void Abort()
        {
            // Ends the process at once with exit code -1. Code after this call does not run.
            if (_inner != null) _inner.Abort();
            else Environment.Exit(-1);
        }

        public virtual RuntimePlatformKind Kind
        {
            get
            {
                if (_inner != null) return _inner.Kind;
                // This fallback never yields Android or iOS, so IsMobile is false without an inner
                // platform.
                switch (Environment.OSVersion.Platform)
                {
                    case PlatformID.Win32NT: return RuntimePlatformKind.Windows;
                    case PlatformID.MacOSX: return RuntimePlatformKind.Mac;
                    case PlatformID.Unix: return RuntimePlatformKind.Linux;
                    default: return RuntimePlatformKind.Unknown;
                }
            }
        }

        public virtual Language Language => _inner?.Language ?? Language.Default;

        public virtual string UserIdentity => _inner?.UserIdentity ?? Environment.UserName;

        public virtual string Id => _inner?.Id ?? Environment.MachineName;

        public virtual string StartupPath => _inner?.StartupPath ?? AppDomain.CurrentDomain.BaseDirectory;
    }
}
