using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Addins
{
    /// <summary>
    /// The sign-in window of an add-in's OAuth flow: opens AuthorizationUrl in the user's browser;
    /// the user pastes the address the browser was sent back to. OK gives its query in Result
    /// ("code=…&amp;…"); an address carrying "error" gives Abort with the whole address in Result.
    /// </summary>
    public class FormOAuth : Form
    {
        private readonly TextBox address = new TextBox { Dock = DockStyle.Top };

        public FormOAuth()
        {
            ClientSize = new Size(520, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            var label = new Label { Text = Utility.Trans.Translate("Sign in in your browser, then paste here the address it shows at the end."), Dock = DockStyle.Top, Height = 40 };
            var ok = new Button { Text = Utility.Trans.Translate("OK"), Dock = DockStyle.Right };
            var cancel = new Button { Text = Utility.Trans.Translate("Cancel"), Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(address);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) => Finish(address.Text.Trim());
        }

        public Uri AuthorizationUrl { get; set; }

        /// <summary>Whether the browser should start without the session of an earlier sign-in.</summary>
        public bool QuitSession { get; set; }

        public string Result { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                Process.Start(AuthorizationUrl.AbsoluteUri);
            }
            catch (Exception)
            {
                address.Text = AuthorizationUrl.AbsoluteUri;
            }
        }

        private void Finish(string text)
        {
            if (!Uri.TryCreate(text, UriKind.Absolute, out var uri))
                return;
            var query = uri.Query.TrimStart('?');
            if (System.Web.HttpUtility.ParseQueryString(query)["error"] != null)
            {
                Result = text;
                DialogResult = DialogResult.Abort;
            }
            else
            {
                Result = query;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
