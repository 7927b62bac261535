using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using Newtonsoft.Json;

namespace Addin.DialingHelper
{
    /// <summary>The dialing integrations of the system, in display order.</summary>
    public enum DialingHelperKind
    {
        /// <summary>The TAPI driver (dial only).</summary>
        TapiDriver,

        /// <summary>The TAPI request handler (assisted telephony: dial requests of other programs).</summary>
        Cti,

        /// <summary>The callto/tel/sip/dial URL protocol handler.</summary>
        TellSite,
    }

    /// <summary>
    /// The Dialing Helper add-in: switches the system's dialing integrations on and off and reads
    /// their state through IntegratorHelper (beside the program; changes run as administrator).
    /// </summary>
    public abstract class BaseDialingHelperAddin : AddinBase
    {
        private const string HelperExe = "IntegratorHelper.exe";

        protected BaseDialingHelperAddin() : base("DialingHelperAddin", "Dialing Helper")
        {
        }

        /// <summary>The IntegratorHelper name of an integration.</summary>
        public static string HelperName(DialingHelperKind kind) => kind switch
        {
            DialingHelperKind.TapiDriver => "TAPIDRIVER",
            DialingHelperKind.Cti => "TAPIHANDLER",
            DialingHelperKind.TellSite => "CALLTO",
            _ => throw new NotSupportedException(kind.ToString()),
        };

        public async Task Enable(bool enable, DialingHelperKind name)
        {
            var (code, _) = await RunHelper($"--action={(enable ? "ENABLE" : "DISABLE")} --name={HelperName(name)}", true).ConfigureAwait(false);
            if (code != 0)
                throw new InvalidOperationException($"Could not {(enable ? "enable" : "disable")} {name} ({code})");
        }

        public async Task<bool> CheckEnabled(DialingHelperKind name)
        {
            var helperName = HelperName(name);
            var (code, output) = await RunHelper($"--action=PRINT --name={helperName}", false).ConfigureAwait(false);
            if (code != 0)
                throw new InvalidOperationException($"Could not check {name} ({code})");
            return output.Split('\n').Any(l => l.Trim().Equals(helperName + "=True", StringComparison.OrdinalIgnoreCase));
        }

        protected virtual Task<(int code, string output)> RunHelper(string args, bool elevated) => Task.Run(() =>
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, HelperExe);
            var runas = elevated && Environment.OSVersion.Platform == PlatformID.Win32NT;
            var psi = new ProcessStartInfo(exe, args)
            {
                UseShellExecute = runas,
                Verb = runas ? "runas" : null,
                RedirectStandardOutput = !runas,
                CreateNoWindow = true,
            };
            Logger.Info($"{exe} {args}");
            using (var p = Process.Start(psi))
            {
                var output = runas ? "" : p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, output);
            }
        });
    }

    /// <summary>The Dialing Helper configuration text: the browser extensions offered for download, by image name.</summary>
    public class Configuration
    {
        public class Browser
        {
            public string Name { get; set; }

            public string Link { get; set; }
        }

        public Dictionary<string, Browser> Browsers { get; set; } = new Dictionary<string, Browser>();

        public static Configuration Load(string cfg) =>
            cfg.IsNullOrEmpty() ? new Configuration() : JsonConvert.DeserializeObject<Configuration>(cfg) ?? new Configuration();

        public string Save() => JsonConvert.SerializeObject(this);
    }
}
