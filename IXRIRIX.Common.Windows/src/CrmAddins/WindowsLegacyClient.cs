using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Windows.CrmAddins
{
    /// <summary>
    /// Finds the legacy CRM add-ins: the public, non-abstract classes of the legacy add-ins assembly
    /// (Addins.dll beside the program) that derive from the legacy core's add-in base
    /// (UCClient.addinsBase). Without that assembly there are none.
    /// </summary>
    public class WindowsLegacyClient : IDisposable
    {
        private const string AddinsAssemblyFile = "Addins.dll";
        private const string LegacyBaseTypeName = "UCClient.addinsBase";

        public IEnumerable<CrmAddinInfo> EnumerateAddins()
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AddinsAssemblyFile);
            if (!File.Exists(file))
            {
                Logger.Debug($"No legacy add-ins: {file} not found");
                return Enumerable.Empty<CrmAddinInfo>();
            }

            return Assembly.LoadFrom(file).GetExportedTypes()
                .Where(t => !t.IsAbstract && IsLegacyAddin(t))
                .Select(t => Describe(t, file))
                .ToArray();
        }

        /// <summary>
        /// The add-in's title and features, asked of a fresh instance: CAPABILITIES "Cache=Yes" gives
        /// the cursor feature, "Live=Yes" the search feature; an add-in that overrides showing a
        /// contact has the action feature.
        /// </summary>
        private static CrmAddinInfo Describe(Type t, string file)
        {
            var type = new CrmAddinType(t.FullName, file, isLegacy: true);
            var title = t.Name;
            try
            {
                using (var addin = (IDisposable)Activator.CreateInstance(t))
                {
                    title = t.GetProperty("AddinTitle")?.GetValue(addin) as string ?? title;
                    var packet = t.GetMethod("GetProperty", new[] { typeof(string) })?.Invoke(addin, new object[] { "CAPABILITIES" });
                    var caps = ParseCapabilities(packet?.GetType().GetProperty("InnerText")?.GetValue(packet) as string);
                    type.LegacyCursorFeature = caps.TryGetValue("Cache", out var cache) && cache == "Yes";
                    type.LegacySearchFeature = caps.TryGetValue("Live", out var live) && live == "Yes";
                }
            }
            catch (Exception e)
            {
                Logger.Warning($"Legacy add-in {t.FullName}: {e.Message}");
            }

            type.LegacyActionFeature = new[] { "actShowContact", "ActionShowContact" }
                .SelectMany(n => t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(m => m.Name == n))
                .Any(m => m.DeclaringType?.Namespace != "UCClient");
            return new CrmAddinInfo(type, title);
        }

        /// <summary>"Cache=Yes,Live=No" (the capabilities packet's text) as name → value.</summary>
        private static Dictionary<string, string> ParseCapabilities(string text) =>
            (text ?? "").Split(',').Select(p => p.Split('='))
                .Where(p => p.Length == 2)
                .GroupBy(p => p[0].Trim(), StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First()[1].Trim(), StringComparer.OrdinalIgnoreCase);

        private static bool IsLegacyAddin(Type t)
        {
            for (var b = t.BaseType; b != null; b = b.BaseType)
            {
                if (b.FullName == LegacyBaseTypeName)
                    return true;
            }

            return false;
        }

        public void Dispose()
        {
        }
    }
}
