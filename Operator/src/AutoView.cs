using System.Drawing;
using System.Windows.Forms;
using UCClient;

namespace Operator
{
    /// <summary>The Auto tab: follows the calls and shows the far party of the call in front (name, number, state).</summary>
    public class AutoView : UserControl
    {
        private readonly Label lblName = new Label { Dock = DockStyle.Top, Height = 34, Font = new Font("Segoe UI", 14F) };
        private readonly Label lblTel = new Label { Dock = DockStyle.Top, Height = 26, Font = new Font("Segoe UI", 11F) };
        private readonly Label lblState = new Label { Dock = DockStyle.Top, Height = 24 };

        public AutoView()
        {
            Controls.Add(lblState);
            Controls.Add(lblTel);
            Controls.Add(lblName);
        }

        /// <summary>Shows a party (a contact packet with DisplayName and Tel); null clears the view.</summary>
        public void ShowContact(dbPacket xContact, string sState)
        {
            lblName.Text = xContact?.get_Value("DisplayName", "").ToString() ?? "";
            lblTel.Text = xContact?.get_Value("Tel", "").ToString() ?? "";
            lblState.Text = UCClientUI.Common.Proper(sState ?? "", false);
        }

        public string ContactText => (lblName.Text + " " + lblTel.Text).Trim();
    }
}
