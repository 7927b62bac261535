using System;
using IXRIRIX.Common.Platform;

namespace IXRIRIX.Common.X.Utils
{
    /// <summary>
    /// Error boxes for actions started from the HTML views.
    /// </summary>
    public static class MessageBoxUtils
    {
        public static void ShowException(Exception exception, string title)
        {
            Platform.Platform.Current.ShowException(exception, title);
        }

        /// <summary>
        /// Shows why a call could not be made (nothing on success).
        /// </summary>
        public static void MakeCallExceptionHandler(Exception exception)
        {
            if (exception != null) ShowException(exception, "Error");
        }
    }
}
