using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The product (access) code and its discovery. The code comes from the command line
    /// (--accesscode), else from the branding (application.info, or what an earlier discovery
    /// saved). Discovery keeps the code as discovered branding: Discovered.resources under AppData,
    /// which the program puts in front of its branding at start (UcEnvironment.LoadDiscoveredBranding).
    /// No provisioning service is known, so discovery finds nothing beyond the code itself.
    /// </summary>
    public class ProductCodeDiscovery
    {
        public const string ProductCodeKey = "ProductCodeString";

        private string _discovered;

        /// <summary>The code in use; null while none is known.</summary>
        public string ProductCode =>
            _discovered ?? UcEnvironment.ProductCodeOverride.NullIfEmpty()
            ?? Branding.Current?.TryGetStringOrDefault(ProductCodeKey, null).NullIfEmpty();

        public bool IsProductCodeKnown => !ProductCode.IsNullOrEmpty();

        /// <summary>Discovers the code given (or the one in use); an empty code fails.</summary>
        public Task Discover(string productCode = null)
        {
            return Task.Run(() =>
            {
                var code = (productCode ?? ProductCode)?.Trim();
                if (code.IsNullOrEmpty())
                    throw new UserFriendlyException("Please enter your product code.");

                Save(FileName.AppData.ChangeKey(UcEnvironment.DiscoveredBrandingFile), code);
                _discovered = code;
                Logger.Debug($"Product code discovered: {code}");
            });
        }

        /// <summary>Writes the discovered branding, keeping what an earlier discovery saved besides the code.</summary>
        private static void Save(FileName file, string code)
        {
            var values = new Dictionary<string, object>();
            if (file.Exists)
            {
                using (var reader = new ResourceReader(file.FullPath))
                {
                    foreach (DictionaryEntry e in reader)
                        values[(string)e.Key] = e.Value;
                }
            }

            values[ProductCodeKey] = code;
            Directory.CreateDirectory(Path.GetDirectoryName(file.FullPath));
            using (var writer = new ResourceWriter(file.FullPath))
            {
                foreach (var kv in values)
                    writer.AddResource(kv.Key, kv.Value);
            }
        }
    }
}
