using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Platform;
using Microsoft.Win32;
using DialogResult = IXRIRIX.Common.Platform.DialogResult;

namespace IXRIRIX.Common.Windows.Platform
{
    /// <summary>The desktop (WinForms) platform: message boxes and dialogs, file picker, the logs folder.</summary>
    public class WindowsPlatform : Common.Platform.Platform
    {
        public static WindowsPlatform Default { get; } = new WindowsPlatform();

        /// <summary>
        /// Null when the platform in force is not a WindowsPlatform.
        /// </summary>
        public static new WindowsPlatform Current => Common.Platform.Platform.Current as WindowsPlatform;

        protected WindowsPlatform()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // Keys a Windows installation always has (the telephony providers list); only an administrator
                // (root) may write them.
                try
                {
                    // A failure, such as a missing right to write, is ignored. CreateSubKey may
                    // return null.
                    Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Telephony\Providers")?.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>Folder of the program's log files (created when missing).</summary>
        public string IntegratorLogsFolder => Directory.CreateDirectory(FileName.AppData.ChangeKey("Logs").FullPath).FullName;

        public override ICapability GetCapability(PlatformCapabilityKind kind)
            => kind == PlatformCapabilityKind.FilePicker ? new FilePicker() : null;

        public override Task ShowError(string title, string prompt)
            => OnUi(() => MessageBox.Show(prompt, title, MessageBoxButtons.OK, MessageBoxIcon.Error));

        public override Task ShowInfoDialog(string title, string prompt)
            => OnUi(() => MessageBox.Show(prompt, title, MessageBoxButtons.OK, MessageBoxIcon.Information));

        public override Task<DialogResult> ShowQuestionDialog(string title, string prompt, DialogStyle style = DialogStyle.OkCancel)
            => OnUi(() =>
            {
                // Any style other than YesNo gets OK and Cancel.
                var buttons = style == DialogStyle.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OKCancel;
                switch (MessageBox.Show(prompt, title, buttons, MessageBoxIcon.Question))
                {
                    case System.Windows.Forms.DialogResult.OK: return DialogResult.Ok;
                    case System.Windows.Forms.DialogResult.Yes: return DialogResult.Yes;
                    case System.Windows.Forms.DialogResult.No: return DialogResult.No;
                    // Cancel, and closing the box, both map to Cancel.
                    default: return DialogResult.Cancel;
                }
            });

        /// <summary>A prompt with a text box: the text entered, or null when cancelled.</summary>
        public override Task<string> ShowInputDialog(string title, string prompt, string initialValue)
            => OnUi(() =>
            {
                using (var form = new Form { Text = title, Width = 360, Height = 150, FormBorderStyle = FormBorderStyle.FixedDialog,
                           StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
                {
                    var label = new Label { Text = prompt, Left = 10, Top = 10, Width = 330 };
                    var text = new TextBox { Text = initialValue, Left = 10, Top = 35, Width = 330 };
                    var ok = new Button { Text = "OK", Left = 180, Top = 70, DialogResult = System.Windows.Forms.DialogResult.OK };
                    var cancel = new Button { Text = "Cancel", Left = 265, Top = 70, DialogResult = System.Windows.Forms.DialogResult.Cancel };
                    form.Controls.AddRange(new Control[] { label, text, ok, cancel });
                    // Enter confirms and Esc cancels.
                    form.AcceptButton = ok;
                    form.CancelButton = cancel;
                    return form.ShowDialog() == System.Windows.Forms.DialogResult.OK ? text.Text : null;
                }
            });

        private static Task<T> OnUi<T>(Func<T> func)
        {
            // Continuations run asynchronously, so code awaiting the task does not resume inline
            // inside the UI callback.
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            UiContext.Execute(() =>
            {
                try
                {
                    tcs.SetResult(func());
                }
                catch (Exception e)
                {
                    // An exception from the dialog faults the task instead of escaping into
                    // UiContext.
                    tcs.SetException(e);
                }
            });
            return tcs.Task;
        }

        private class FilePicker : IFilePickerCapability
        {
            public Task<string> PickFile(string initialDirectory, string filter) => OnUi(() =>
            {
                using (var dialog = new OpenFileDialog { InitialDirectory = initialDirectory, Filter = filter })
                {
                    return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.FileName : null;
                }
            });
        }
    }
}
