/*
 * Converts a path to its short form through the Windows GetShortPathName call into a 260-character
 * buffer and returns the buffer's contents.
 */
using System.Text;
using IXRIRIX.Common.Windows.Native;

namespace IXRIRIX.Common.Windows.Utils
{
    public static class PathUtils
    {
        public static string GetShortPath(string longPath)
        {
            var shortPath = new StringBuilder(260);

            Kernel32.GetShortPathName(longPath, shortPath, (uint)shortPath.Capacity);

            return shortPath.ToString();
        }
    }
}
