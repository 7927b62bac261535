using System.Drawing;

namespace IXRIRIX.Presentation.Windows.Properties
{
    /// <summary>
    /// Images the designers put in before branding gives the real ones (blank, of their size), and
    /// the toolbar's stock outcome text.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap placeholder16 => new Bitmap(16, 16);

        internal static Bitmap placeholder24 => new Bitmap(24, 24);

        internal static Bitmap placeholder32 => new Bitmap(32, 32);

        internal static string OutcomeText => "Outcome";
    }
}
