using System.Runtime.InteropServices;
using System.Text;

namespace IXRIRIX.Common.Windows.Native
{
    public static class Kernel32
    {
        /// <summary>
        /// Returns the length in characters. If cchBuffer is too small it returns the size needed,
        /// and on failure it returns 0, with the error in Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, uint cchBuffer);
    }
}
