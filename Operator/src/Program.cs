/*
 * Logs in to the server named on the command line, hands the session and a tray menu to
 * UCClientUi's shared fields, then runs the phone form until it closes and logs out. The exit code
 * is 2 for too few arguments, 1 for a failed login and 0 after a normal close.
 */
using System;
using System.Windows.Forms;
using UCClient;
using UCClientUI;

namespace Operator
{
    internal static class Program
    {
        /// <summary>Operator.exe server[:port] user password: logs in to the UC Server, shows the tray badge and the console.</summary>
        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length < 3)
            {
                MessageBox.Show("Usage: Operator server[:port] user password", "Operator");
                return 2;
            }
            var session = new dbSession { Application = "Operator" };
            var result = session.Login(args[0], args[1], args[2]);
            if (!result.Success)
            {
                MessageBox.Show("Login failed: " + result.DebugOutput(), "Operator");
                return 1;
            }
            UCClientUi.gSession = session;
            UCClientUi.gTrayMenu3 = new TrayMenu3(session, "Operator");
            var form = new frmPhone();
            // Only a "DoubleClick" action from the tray menu is handled here; it brings the phone
            // form back through RestoreWindow.
            UCClientUi.gTrayMenu3.DoAction += (action, values) =>
            {
                if (action == "DoubleClick")
                    form.RestoreWindow();
            };
            Application.Run(form);
            // Application.Run returns only once the form has closed, so the logout comes at the
            // very end of the program.
            session.Logout();
            return 0;
        }
    }
}
