using System;
using System.Threading.Tasks;
using IXRIRIX.Common.Localization;

namespace IXRIRIX.Common.Platform
{
    /// <summary>
    /// Unknown comes first, so default(RuntimePlatformKind) is Unknown.
    /// </summary>
    public enum RuntimePlatformKind
    {
        Unknown,
        Windows,
        Mac,
        Linux,
        Android,
        iOS,
    }

    public enum PlatformCapabilityKind
    {
        PlatformInfo,
        Audio,
        Video,
        FilePicker,
    }

    public enum PlatformApp
    {
        Browser,
        Mail,
        Teams,
        Webex,
    }

    public enum DialogStyle
    {
        OkCancel,
        YesNo,
    }

    /// <summary>
    /// None is what Platform answers when there is no platform to show the dialog.
    /// </summary>
    public enum DialogResult
    {
        None,
        Ok,
        Cancel,
        Yes,
        No,
    }

    public interface ICapability
    {
    }

    public class ScreenInfo
    {
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// Defaults to 1 (no scaling) when a platform leaves it unset.
        /// </summary>
        public float ScalingFactor { get; set; } = 1f;
    }

    public interface IPlatformInfoCapability : ICapability
    {
        Task<string> GetMyPhoneNumber();

        ScreenInfo GetScreenInfo();
    }

    /// <summary>
    /// Picks a file to open: the chosen path, or null when cancelled.
    /// </summary>
    public interface IFilePickerCapability : ICapability
    {
        Task<string> PickFile(string initialDirectory, string filter);
    }

    /// <summary>
    /// What the program needs from the system it runs on: dialogs, the browser, files, identity.
    /// </summary>
    public interface IPlatform
    {
        /// <summary>
        /// Platform falls back to Id + "/" + UserIdentity when this is null.
        /// </summary>
        string EncryptionKey { get; }

        /// <summary>
        /// May return null, or an object that doesn't implement the expected capability interface.
        /// Callers test the type before using it.
        /// </summary>
        ICapability GetCapability(PlatformCapabilityKind kind);

        bool IsAppInstalled(PlatformApp app);

        void OpenUrlInBrowser(string url);

        void OpenFile(string fileName);

        string LocateResource(string resource);

        /// <summary>
        /// Platform answers null here when there is no platform to show the dialog.
        /// </summary>
        Task<string> ShowInputDialog(string title, string prompt, string initialValue);

        Task<DialogResult> ShowQuestionDialog(string title, string prompt, DialogStyle style = DialogStyle.OkCancel);

        Task ShowInfoDialog(string title, string prompt);

        Task ShowError(string title, string prompt);

        void MailTo(string to, string subject, string body);

        void Register();

        void Abort();

        RuntimePlatformKind Kind { get; }

        Language Language { get; }

        string UserIdentity { get; }

        string Id { get; }

        string StartupPath { get; }
    }
}
