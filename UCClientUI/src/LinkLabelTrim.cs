/*
 * Paints a link label's text in plain black inside the client rectangle, cut off with an ellipsis
 * when it does not fit.
 */
namespace UCClientUI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class LinkLabelTrim : LinkLabel
    {
        private IContainer components;

        public LinkLabelTrim()
        {
            this.InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            StringFormat format1 = new StringFormat();
            format1.Trimming = StringTrimming.EllipsisCharacter;
            // The base OnPaint is not called, so this plain text is all that gets painted.
            e.Graphics.DrawString(this.Text, this.Font, Brushes.Black, this.ClientRectangle, format1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
