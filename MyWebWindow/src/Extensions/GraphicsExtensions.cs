/*
 * Scales points and sizes by the current platform's ScalingFactor, per axis. Casting to int
 * truncates, so X=101 at factor 1.5 gives 151.5 and then 151.
 */
using System.Drawing;
using MyWebWindow.Native;

namespace MyWebWindow.Extensions
{
    public static class GraphicsExtensions
    {
        public static Point DpiAware(this Point s)
        {
            return new Point((int) (s.X * Platform.Current.ScalingFactor.Width),
                (int) (s.Y * Platform.Current.ScalingFactor.Height));
        }

        public static Size DpiAware(this Size s)
        {
            return new Size((int) (s.Width * Platform.Current.ScalingFactor.Width),
                (int) (s.Height * Platform.Current.ScalingFactor.Height));
        }
    }
}
