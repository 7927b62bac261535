using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXRIRIX.Common.Windows.Forms
{
    /// <summary>
    /// A window showing a web page. Where WinForms has no browser engine (Mono), the page is opened in the
    /// system's browser instead and the window shows a link to it.
    /// </summary>
    public class BrowserForm : Form
    {
        private readonly bool _hasEngine = Environment.OSVersion.Platform == PlatformID.Win32NT;
        private WebBrowser _browser;
        private LinkLabel _link;

        public BrowserForm()
        {
            ClientSize = new Size(800, 600);
            StartPosition = FormStartPosition.CenterScreen;
            if (_hasEngine)
            {
                _browser = new WebBrowser { Dock = DockStyle.Fill };
                Controls.Add(_browser);
            }
            else
            {
                _link = new LinkLabel { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
                _link.LinkClicked += (s, e) => Common.Platform.Platform.Current.OpenUrlInBrowser(_link.Text);
                Controls.Add(_link);
            }
        }

        public void Navigate(string url)
        {
            if (_browser != null)
            {
                _browser.Navigate(url);
                return;
            }
            _link.Text = url;
            Common.Platform.Platform.Current.OpenUrlInBrowser(url);
        }
    }
}
