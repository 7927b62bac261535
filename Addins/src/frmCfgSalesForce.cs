using System.Drawing;
using System.Windows.Forms;

namespace Addins
{
    /// <summary>The Salesforce settings dialog: the cfgSalesForce page with Test, OK and Cancel.</summary>
    public class frmCfgSalesForce : Form
    {
        private readonly cfgSalesForce page = new cfgSalesForce { Dock = DockStyle.Fill };

        public frmCfgSalesForce()
        {
            Text = "Salesforce CRM";
            // The extra 32 pixels hold the button strip, which is 32 high, so the page keeps its
            // full designed size above it.
            ClientSize = new Size(page.Width, page.Height + 32);
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var test = new Button { Text = "Test", Dock = DockStyle.Left };
            // Test works on the values now in the page. It has no DialogResult, so clicking it
            // leaves the dialog open.
            test.Click += (s, e) => page.Test();
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(test);
            // The page is added before the button panel so the panel docks first and Fill only
            // takes the space left above it.
            Controls.Add(page);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public UCClient.dbPacket Config
        {
            get => page.Config;
            set => page.Config = value;
        }
    }
}
