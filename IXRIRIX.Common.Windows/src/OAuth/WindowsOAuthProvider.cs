using System;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.OAuth;
using IXRIRIX.Common.Platform;

namespace IXRIRIX.Common.Windows.OAuth
{
    /// <summary>
    /// The OAuth sign-in form: opens the authorization page in the user's browser and waits, with a
    /// small window the user can cancel, for the server to send the browser back to a loopback
    /// address this provider listens on (the branded redirect when it is an http://127.0.0.1 or
    /// localhost address, else a free loopback port). The code from that redirect is traded for
    /// tokens. Closing the window gives null.
    /// </summary>
    public class WindowsOAuthProvider : OAuthProvider
    {
        public override Task<OAuthResult> PerformOAuthWithForm(OAuthParams p)
        {
            // The window lives on the UI thread, whichever thread asks for the sign-in.
            var result = new TaskCompletionSource<OAuthResult>();
            UiContext.Execute(async () =>
            {
                try
                {
                    result.TrySetResult(await SignIn(p));
                }
                catch (Exception e)
                {
                    result.TrySetException(e);
                }
            });
            return result.Task;
        }

        private async Task<OAuthResult> SignIn(OAuthParams p)
        {
            var redirect = LoopbackRedirect(p.RedirectUri);
            var state = Guid.NewGuid().ToString("N");
            var listener = new HttpListener();
            listener.Prefixes.Add(new Uri(redirect).GetLeftPart(UriPartial.Path).TrimEnd('/') + "/");
            listener.Start();
            var form = new OAuthWaitForm();
            try
            {
                var flow = new OAuthParams
                {
                    ClientId = p.ClientId, ClientSecret = p.ClientSecret, AuthorizeUri = p.AuthorizeUri, TokenUri = p.TokenUri,
                    RedirectUri = redirect, Scopes = p.Scopes, GrantType = p.GrantType, ResponseType = p.ResponseType, ResponseMode = p.ResponseMode,
                };
                var url = BuildAuthorizeUri(flow, state);
                form.Show();
                try
                {
                    Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
                }
                catch (Exception e)
                {
                    // Without a browser the user opens the address by hand: it is in the window and the log.
                    Logger.Warning($"No browser for the sign-in ({e.Message}): open {url}");
                    form.ShowAddress(url);
                }
                var code = WaitForCode(listener, state);
                if (await Task.WhenAny(code, form.Cancelled).ConfigureAwait(true) != code || code.Result == null)
                    return null;
                return await ExchangeCode(flow, code.Result).ConfigureAwait(true);
            }
            finally
            {
                form.Close();
                listener.Close();
            }
        }

        private static string LoopbackRedirect(string redirect)
        {
            if (Uri.TryCreate(redirect, UriKind.Absolute, out var uri) && uri.Scheme == Uri.UriSchemeHttp && uri.IsLoopback)
                return redirect;
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        /// <summary>The code of the first redirect carrying our state; null when the server reports an error.</summary>
        private static async Task<string> WaitForCode(HttpListener listener, string state)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return null;
                }
                var q = ctx.Request.QueryString;
                var done = q["state"] == state && (q["code"] != null || q["error"] != null);
                var page = Encoding.UTF8.GetBytes(done
                    ? "<html><body>" + (q["code"] != null ? "Signed in. You can close this window." : "Sign-in failed: " + WebUtility.HtmlEncode(q["error_description"] ?? q["error"])) + "</body></html>"
                    : "<html><body>Waiting for sign-in.</body></html>");
                ctx.Response.ContentType = "text/html; charset=utf-8";
                ctx.Response.OutputStream.Write(page, 0, page.Length);
                ctx.Response.Close();
                if (done)
                    return q["code"];
            }
        }

        private class OAuthWaitForm : Form
        {
            private readonly TaskCompletionSource<bool> _cancelled = new TaskCompletionSource<bool>();
            private readonly TextBox _address = new TextBox { ReadOnly = true, Dock = DockStyle.Top, Visible = false };

            public OAuthWaitForm()
            {
                Text = "Sign in";
                ClientSize = new Size(420, 110);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterScreen;
                MaximizeBox = MinimizeBox = false;
                var label = new Label { Text = "Complete the sign-in in your browser.", Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
                var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = System.Windows.Forms.DialogResult.Cancel };
                Controls.Add(_address);
                Controls.Add(label);
                Controls.Add(cancel);
                CancelButton = cancel;
                cancel.Click += (s, e) => Close();
                FormClosed += (s, e) => _cancelled.TrySetResult(true);
            }

            public Task Cancelled => _cancelled.Task;

            /// <summary>Shows the address to open by hand when no browser could be started.</summary>
            public void ShowAddress(string url)
            {
                _address.Text = url;
                _address.Visible = true;
            }
        }
    }
}
