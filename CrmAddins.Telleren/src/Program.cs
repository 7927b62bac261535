/*
 * Starts the Windows Forms application by enabling visual styles and initializing the shared
 * platform layer with its Windows implementation, then runs MainForm and disposes it once it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace CrmAddins.Telleren
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // This runs before MainForm is constructed, so the form's constructor already sees an
            // initialized platform.
            IXRIRIX.Common.Platform.Platform.Initialize(IXRIRIX.Common.Windows.Platform.WindowsPlatform.Default);
            using (var form = new MainForm())
            {
                Application.Run(form);
            }
        }
    }
}
