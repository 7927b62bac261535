using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Platform;

namespace IXRIRIX.Common.Windows.Utils
{
    /// <summary>Error boxes for actions started from the WinForms windows.</summary>
    public static class MessageBoxUtils
    {
        public static void ShowException(Exception exception, string title, IWin32Window owner = null)
        {
            Logger.Exception(exception, title);
            MessageBox.Show(owner, exception.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Shows the box on the UI thread without making the caller wait for it.</summary>
        public static Task ShowExceptionAsync(Exception exception, string title, IWin32Window owner = null)
            => Task.Run(() => UiContext.Execute(() => ShowException(exception, title, owner)));

        /// <summary>Completion handler of a call action: shows why it failed (nothing on success).</summary>
        public static void CallActionExceptionHandler(Exception exception)
        {
            if (exception != null) ShowExceptionAsync(exception, "Call action failed");
        }

        /// <summary>Completion handler of a make-call request: shows why the call could not be made.</summary>
        public static void MakeCallExceptionHandler(Exception exception)
        {
            if (exception != null) ShowExceptionAsync(exception, "Could not make the call");
        }
    }
}
