using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;

namespace IXRIRIX.Common.Windows.Extensions
{
    public static class ProcessExtensions
    {
        /// <summary>
        /// The name of the program the process runs: its ProcessName, but Mono runs every managed program in a
        /// process of its own name (mono-sgen): there it is the first .exe on the command line.
        /// </summary>
        public static string GetProgramName(this Process process)
        {
            var name = process.ProcessName;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT || !name.StartsWith("mono", StringComparison.Ordinal))
            {
                return name;
            }

            try
            {
                var exe = File.ReadAllText($"/proc/{process.Id}/cmdline").Split('\0').Skip(1)
                    .FirstOrDefault(a => a.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
                return exe == null ? name : Path.GetFileNameWithoutExtension(exe);
            }
            catch (IOException)
            {
                return name; // it has exited meanwhile
            }
        }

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
