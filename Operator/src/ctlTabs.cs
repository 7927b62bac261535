using System.Drawing;
using System.Windows.Forms;

namespace Operator
{
    /// <summary>The console's flat tab strip: only the headers show (the views sit below it); the selected tab is drawn in the line colour.</summary>
    public class ctlTabs : TabControl
    {
        public static readonly Color LineColor = Color.FromArgb(24, 131, 215);

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            var selected = e.Index == SelectedIndex;
            using (var back = new SolidBrush(selected ? LineColor : Color.White))
                e.Graphics.FillRectangle(back, e.Bounds);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, e.Bounds, selected ? Color.White : Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
