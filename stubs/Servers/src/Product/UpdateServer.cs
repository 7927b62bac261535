// Stand-in for the update service the client's Updates page asks (IXRIRIX.Common VersionCheckerService,
// branding UpgradeUrlString): GET /updates?product=P&version=V -> {Version, Url} when it offers P in a newer
// version than V, else 204; GET /download/{file} -> the installer's bytes (sent at BytesPerSecond, so the
// download's progress shows). The offered versions and their installers are kept here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace StubServers.Product
{
    public class UpdateServer : HttpStubServer
    {
        public override string Name => "Update";

        /// <summary>Product name to the version offered and its installer.</summary>
        public Dictionary<string, (Version Version, byte[] Installer)> Offers { get; } = new Dictionary<string, (Version, byte[])>(StringComparer.OrdinalIgnoreCase)
        {
            ["Integrator"] = (new Version(1, 1, 0), new byte[4 << 20]),
        };

        public int BytesPerSecond { get; set; } = 1 << 20;

        public int Downloads { get; private set; }

        protected override void Handle(HttpListenerContext ctx)
        {
            var rs = ctx.Response;
            try
            {
                var path = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
                var offer = Offers.FirstOrDefault(o => path.Length == 2 && path[0] == "download" && path[1] == File(o.Key, o.Value.Version));
                if (path[0] == "updates")
                {
                    var q = ctx.Request.QueryString;
                    if (!Offers.TryGetValue(q["product"] ?? "", out var o) || !Version.TryParse(q["version"], out var v) || o.Version <= v)
                    {
                        rs.StatusCode = 204;
                        return;
                    }
                    var body = Encoding.UTF8.GetBytes(new JObject
                    {
                        ["Version"] = o.Version.ToString(),
                        ["Url"] = $"http://127.0.0.1:{Port}/download/{File(q["product"], o.Version)}",
                    }.ToString());
                    rs.ContentType = "application/json";
                    rs.OutputStream.Write(body, 0, body.Length);
                }
                else if (offer.Key != null)
                {
                    Downloads++;
                    var bytes = offer.Value.Installer;
                    rs.ContentType = "application/octet-stream";
                    rs.ContentLength64 = bytes.Length;
                    const int chunk = 64 * 1024;
                    for (var i = 0; i < bytes.Length; i += chunk)
                    {
                        rs.OutputStream.Write(bytes, i, Math.Min(chunk, bytes.Length - i));
                        Thread.Sleep(1000 * chunk / BytesPerSecond);
                    }
                }
                else
                    rs.StatusCode = 404;
            }
            catch (Exception)
            {
                // The client went away (a cancelled download).
            }
            finally
            {
                try { rs.Close(); } catch { }
            }
        }

        private static string File(string product, Version version) => $"{product}-{version}.msi";
    }
}
