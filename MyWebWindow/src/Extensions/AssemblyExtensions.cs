/*
 * Turns an assembly's CodeBase URI into the local directory holding the assembly file, with
 * percent-escapes decoded.
 */
using System;
using System.IO;
using System.Reflection;

namespace MyWebWindow.Extensions
{
    public static class AssemblyExtensions
    {
        public static string GetAbsolutePath(this Assembly ass)
        {
            var codebase = new UriBuilder(ass.CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(codebase.Path));
        }
    }
}
