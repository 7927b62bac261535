using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace IXRIRIX.Common.Windows.Extensions
{
    public static class LayoutExtensions
    {
        /// <summary>Quadrant of the screen the point lies in: 1 top right, 2 top left, 3 bottom left, 4 bottom right.</summary>
        public static int GetQuadrant(this Screen screen, Point point)
        {
            var center = screen.Bounds.GetCenter();
            var top = point.Y < center.Y;
            var left = point.X < center.X;
            return top ? (left ? 2 : 1) : (left ? 3 : 4);
        }

        public static Point GetCenter(this Rectangle rectangle)
            => new Point(rectangle.Left + rectangle.Width / 2, rectangle.Top + rectangle.Height / 2);

        /// <summary>Calls <paramref name="func"/> for every control below <paramref name="control"/>, depth first, until it returns false.</summary>
        public static bool ForAllControls(this Control control, Func<Control, bool> func)
        {
            foreach (Control child in control.Controls)
            {
                if (!func(child) || !child.ForAllControls(func)) return false;
            }
            return true;
        }

        /// <summary>The control's own Visible setting, true even while a parent (or the form) is not shown yet.</summary>
        public static bool GetVisibility(this Control control)
        {
            // .NET keeps it in the control's state bits (STATE_VISIBLE), Mono in a field.
            var getState = typeof(Control).GetMethod("GetState", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int) }, null);
            if (getState != null) return (bool)getState.Invoke(control, new object[] { 0x2 });
            var field = typeof(Control).GetField("is_visible", BindingFlags.Instance | BindingFlags.NonPublic);
            return field != null ? (bool)field.GetValue(control) : control.Visible;
        }

        /// <summary>Selects the tab page and gives the focus back to the control that had it.</summary>
        public static void SelectTabWithoutStealingFocus(this TabControl tabControl, TabPage page)
        {
            var form = tabControl.FindForm();
            var focused = form?.ActiveControl;
            while (focused is ContainerControl c && c.ActiveControl != null)
                focused = c.ActiveControl;   // the control inside a user control that has the focus
            tabControl.SelectedTab = page;
            if (focused != null && form.ActiveControl != focused) focused.Focus();
        }

        /// <summary>Appends a row holding one control across all columns.</summary>
        public static void AddRow(this TableLayoutPanel panel, RowStyle style, Control control)
        {
            var row = panel.RowCount;
            panel.RowCount = row + 1;
            panel.RowStyles.Add(style);
            panel.Controls.Add(control, 0, row);
            panel.SetColumnSpan(control, Math.Max(1, panel.ColumnCount));
        }

        /// <summary>
        /// Adds a row with the controls in its columns (a null leaves its cell empty), at <paramref name="row"/>
        /// or, with -1, after the last row.
        /// </summary>
        public static void AddRowControls(this TableLayoutPanel panel, RowStyle style, Control[] controls, int row = -1)
        {
            var index = row < 0 || row > panel.RowCount ? panel.RowCount : row;
            foreach (var c in panel.Controls.Cast<Control>().Where(c => panel.GetRow(c) >= index).ToArray())
            {
                panel.SetRow(c, panel.GetRow(c) + 1);
            }
            panel.RowCount++;
            panel.RowStyles.Insert(Math.Min(index, panel.RowStyles.Count), style);
            for (var column = 0; column < controls.Length; column++)
            {
                if (controls[column] != null) panel.Controls.Add(controls[column], column, index);
            }
        }

        /// <summary>Removes the row and its controls; the rows below move up.</summary>
        public static void RemoveRow(this TableLayoutPanel panel, int row)
        {
            foreach (var c in panel.Controls.Cast<Control>().ToArray())
            {
                var r = panel.GetRow(c);
                if (r == row) panel.Controls.Remove(c);
                else if (r > row) panel.SetRow(c, r - 1);
            }
            if (row < panel.RowStyles.Count) panel.RowStyles.RemoveAt(row);
            panel.RowCount = Math.Max(0, panel.RowCount - 1);
        }

        /// <summary>Makes the label as high as its text needs when wrapped at its width, an empty one a line of its font.</summary>
        public static void AdjustHeight(this Label label)
        {
            var size = TextRenderer.MeasureText(label.Text, label.Font, new Size(Math.Max(1, label.Width - label.Padding.Horizontal), 0),
                TextFormatFlags.WordBreak);
            label.Height = Math.Max(size.Height, label.Font.Height) + label.Padding.Vertical;
        }
    }
}
