using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Networking;

namespace IXRIRIX.Common.Application
{
    /// <summary>
    /// The platform's service that looks for newer versions of the program; the program sets it once
    /// at start. It asks the update service (branding UpgradeUrlString) what it offers for this
    /// product and version, downloads the offered installer and starts it.
    /// </summary>
    public abstract class VersionCheckerService
    {
        public static VersionCheckerService Current { get; private set; }

        public static void Initialize(VersionCheckerService service)
        {
            Current = service;
        }

        /// <summary>The update service's address; null when the branding names none.</summary>
        public virtual string Url => Branding.Branding.Current?.TryGetStringOrDefault("UpgradeUrlString", null).NullIfEmpty();

        /// <summary>The newer version the update service offers (GET Url?product=&amp;version=), null when there is none.</summary>
        public virtual async Task<UpdateInfo> Check()
        {
            var product = Branding.Branding.Current?.TryGetStringOrDefault("ProductNameString", null);
            using (var http = HttpClientFactory.Default.CreateHttpClient())
            using (var rs = await http.GetAsync($"{Url}?product={Uri.EscapeDataString(product ?? "")}&version={Platform.Platform.Current.Version}").ConfigureAwait(false))
            {
                rs.EnsureSuccessStatusCode();
                return rs.StatusCode == HttpStatusCode.NoContent ? null : (await rs.Content.ReadAsStringAsync().ConfigureAwait(false)).DeserializeFromJson<UpdateInfo>();
            }
        }

        /// <summary>Downloads the offered installer into the temporary folder, telling the progress in percent.</summary>
        public virtual async Task<string> Download(UpdateInfo update, IProgress<double> progress, CancellationToken token)
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(update.Url).LocalPath));
            using (var http = HttpClientFactory.Default.CreateHttpClient())
            using (var rs = await http.GetAsync(update.Url, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false))
            {
                rs.EnsureSuccessStatusCode();
                var length = rs.Content.Headers.ContentLength ?? 0;
                using (var source = await rs.Content.ReadAsStreamAsync().ConfigureAwait(false))
                using (var target = File.Create(file))
                {
                    var buffer = new byte[64 * 1024];
                    long done = 0;
                    int read;
                    while ((read = await source.ReadAsync(buffer, 0, buffer.Length, token).ConfigureAwait(false)) > 0)
                    {
                        await target.WriteAsync(buffer, 0, read, token).ConfigureAwait(false);
                        done += read;
                        if (length > 0)
                            progress?.Report(100.0 * done / length);
                    }
                }
            }
            return file;
        }

        /// <summary>Starts the downloaded installer.</summary>
        public virtual Task Install(string file)
        {
            Platform.Platform.Current.OpenFile(file);
            return Task.CompletedTask;
        }
    }

    /// <summary>A version the update service offers.</summary>
    public class UpdateInfo
    {
        public string Version { get; set; }

        /// <summary>Where its installer is downloaded from.</summary>
        public string Url { get; set; }
    }
}
