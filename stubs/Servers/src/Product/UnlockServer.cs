// Stand-in for the licence service that unlocks further CRM integrations (branding UnlockCrmAddinUrlString,
// the configuration window's "Other application..." entry): POST /unlock with the form field code. As a
// licence server's stand-in it refuses every code (403); the codes it was asked about are kept.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;

namespace StubServers.Product
{
    public class UnlockServer : IStubServer
    {
        private HttpListener _listener;

        public string Name => "Unlock";

        public List<string> Codes { get; } = new List<string>();

        public int Start(int port)
        {
            if (port == 0)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            Task.Run(Loop);
            return port;
        }

        public void Dispose()
        {
            try { _listener?.Close(); } catch { }
        }

        private async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _listener.GetContextAsync().ConfigureAwait(false); }
                catch { return; }
                using (var r = new StreamReader(ctx.Request.InputStream))
                    lock (Codes)
                        Codes.Add(HttpUtility.ParseQueryString(r.ReadToEnd())["code"]);
                ctx.Response.StatusCode = 403;
                ctx.Response.Close();
            }
        }
    }
}
