using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;

namespace IXRIRIX.Common.Windows.Extensions
{
    public static class ProcessExtensions
    {
        /// <summary>The command line the process was started with (WMI on Windows, /proc elsewhere).</summary>
        public static string GetCommandLine(this Process process)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return string.Join(" ", File.ReadAllText($"/proc/{process.Id}/cmdline").Split('\0').Where(s => s.Length > 0));
            }

            using (var searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process.Id))
            using (var objects = searcher.Get())
            {
                return objects.Cast<ManagementBaseObject>().Select(o => o["CommandLine"]?.ToString()).FirstOrDefault() ?? "";
            }
        }
    }
}
