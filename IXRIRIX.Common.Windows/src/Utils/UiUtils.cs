using System.Windows.Forms;

namespace IXRIRIX.Common.Windows.Utils
{
    public static class UiUtils
    {
        /// <summary>
        /// Lays a generated setting control out in its table cell, scaled by the pixel factors: inputs stretch
        /// across the cell, everything else keeps its size at the left.
        /// </summary>
        public static void ApplySizingRules(Control control, int widthFactor, int heightFactor)
        {
            control.Margin = new Padding(3 * widthFactor, 3 * heightFactor, 3 * widthFactor, 3 * heightFactor);
            var stretch = control is TextBoxBase || control is ComboBox || control is ListBox || control is ProgressBar
                          || control is DataGridView || control is Panel;
            control.Anchor = stretch ? AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top : AnchorStyles.Left;
        }
    }
}
