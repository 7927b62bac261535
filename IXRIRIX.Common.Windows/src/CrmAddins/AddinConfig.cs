using System.Windows.Forms;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Windows.Extensions;

namespace IXRIRIX.Common.Windows.CrmAddins
{
    /// <summary>
    /// A dialog showing the settings controls of a CRM add-in one per row (label beside the
    /// control when it needs one), closed with OK or Cancel.
    /// </summary>
    public class AddinConfig : Form
    {
        private readonly TableLayoutPanel _table;

        public AddinConfig()
        {
            _table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(3) };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));

            var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok });

            Controls.Add(_table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(480, 360);
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Adds the WinForms control for a settings control; kinds without one are skipped.</summary>
        public void AddControl(BaseControl ctrl)
        {
            TranslatableState mode = default;
            var control = WinFormsConfigControls.CreateControl(ctrl, ref mode);
            if (control == null)
                return;
            var label = ctrl.NeedsLabel ? new Label { Text = ctrl.Label, AutoSize = true, Anchor = AnchorStyles.Left } : null;
            _table.AddRowControls(new RowStyle(SizeType.AutoSize), new Control[] { label, control });
        }
    }
}
