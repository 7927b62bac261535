// Stand-in for the licence service that unlocks further CRM integrations (branding UnlockCrmAddinUrlString,
// the configuration window's "Other application..." entry): POST /unlock with the form field code. As a
// licence server's stand-in it refuses every code (403); the codes it was asked about are kept.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Web;

namespace StubServers.Product
{
    public class UnlockServer : HttpStubServer
    {
        public override string Name => "Unlock";

        public List<string> Codes { get; } = new List<string>();

        protected override void Handle(HttpListenerContext ctx)
        {
            using (var r = new StreamReader(ctx.Request.InputStream))
                lock (Codes)
                    Codes.Add(HttpUtility.ParseQueryString(r.ReadToEnd())["code"]);
            ctx.Response.StatusCode = 403;
            ctx.Response.Close();
        }
    }
}
