using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Integrator.Tests.Mirage
{
    /// <summary>
    /// Addins.Mirage.Server.exe (001) started as the Mirage add-in starts it, against the hub stand-in
    /// (stubs/MirageHub, net10.0, run with dotnet) over https with its certificate (stubs/MirageHub/cert.sh
    /// makes it and has Mono trust it); the test plays the add-in's side of the two pipes.
    /// </summary>
    public class MirageServerTests
    {
        private static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Integrator.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>The built file, building its project first when it is not there.</summary>
        private static string Built(string project, string file)
        {
            var path = Path.Combine(Root, project, "bin", "Debug", file);
            if (!File.Exists(path))
                using (var b = Process.Start(new ProcessStartInfo("dotnet", $"build \"{Path.Combine(Root, project)}\" -nologo -v q") { UseShellExecute = false }))
                    Assert.True(b.WaitForExit(300000) && b.ExitCode == 0, "dotnet build " + project);
            return path;
        }

        private static Process Start(string file, string args, BlockingCollection<string> output)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            p.OutputDataReceived += (s, e) => { if (e.Data != null) output.Add(e.Data); };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>The next line that starts with <paramref name="prefix"/>, skipping the bridge's Log lines.</summary>
        private static string Next(BlockingCollection<string> lines, string prefix)
        {
            var until = DateTime.UtcNow.AddSeconds(20);
            while (lines.TryTake(out var line, until - DateTime.UtcNow > TimeSpan.Zero ? until - DateTime.UtcNow : TimeSpan.Zero))
                if (line.StartsWith(prefix))
                    return line;
            throw new TimeoutException("no line " + prefix);
        }

        /// <summary>The hub's state once <paramref name="ready"/> holds (the hub handles a sent message a little later).</summary>
        internal static async Task<JObject> State(HttpClient http, Func<JObject, bool> ready)
        {
            for (var until = DateTime.UtcNow.AddSeconds(20); ; await Task.Delay(100))
            {
                var state = JObject.Parse(await http.GetStringAsync("/state"));
                if (ready(state) || DateTime.UtcNow > until)
                    return state;
            }
        }

        /// <summary>
        /// The hub stand-in over https with its certificate (made and trusted first), participant alice with
        /// token s3cret; <paramref name="url"/> is its address by the name the certificate has (localhost, which Mono checks).
        /// </summary>
        internal static Process StartHub(out string url)
        {
            var hubOut = new BlockingCollection<string>();
            using (var cert = Process.Start(new ProcessStartInfo("bash", $"\"{Path.Combine(Root, "stubs/MirageHub/cert.sh")}\"") { UseShellExecute = false }))
                Assert.True(cert.WaitForExit(60000) && cert.ExitCode == 0, "stubs/MirageHub/cert.sh");
            var pem = Path.Combine(Root, "stubs/MirageHub/hub");
            var hub = Start("dotnet", $"\"{Built("stubs/MirageHub", "MirageHub.dll")}\" --urls https://127.0.0.1:0 --Participants:alice=s3cret " +
                $"--Kestrel:Certificates:Default:Path=\"{pem}.crt\" --Kestrel:Certificates:Default:KeyPath=\"{pem}.key\"", hubOut);
            try
            {
                url = Next(hubOut, "Listening on ").Substring(13).Trim().Replace("127.0.0.1", "localhost");
                return hub;
            }
            catch
            {
                hub.Kill();
                throw;
            }
        }

        [Fact]
        public async Task Call_events_reach_the_hub_and_its_call_control_reaches_the_addin()
        {
            var hub = StartHub(out var url);
            Process bridge = null;
            try
            {
                var http = new HttpClient { BaseAddress = new Uri(url), Timeout = TimeSpan.FromSeconds(20) };
                var name = Guid.NewGuid().ToString();
                // As Mirage.LoadCore: start the bridge from MirageServer beside Addins.dll, connect to its "_tx", then host "_rx" for it.
                var exe = Path.Combine(Path.GetDirectoryName(typeof(global::Addins.Mirage).Assembly.Location), "MirageServer", "Addins.Mirage.Server.exe");
                bridge = Start("mono", $"\"{exe}\" {url}/octi alice s3cret {name}", new BlockingCollection<string>());
                using (var tx = new NamedPipeClientStream(name + "_tx"))
                using (var rx = new NamedPipeServerStream(name + "_rx"))
                {
                    tx.Connect(20000);
                    Assert.True(rx.WaitForConnectionAsync().Wait(20000), "bridge connects to _rx");
                    var writer = new StreamWriter(tx) { AutoFlush = true };
                    var lines = new BlockingCollection<string>();
                    _ = Task.Run(() => { using (var r = new StreamReader(rx)) for (string l; (l = r.ReadLine()) != null;) lines.Add(l); lines.CompleteAdding(); });

                    Assert.Equal("rfs|100|Connected", Next(lines, "rfs|"));

                    writer.WriteLine("InformEvent|" + new JObject { ["CallId"] = "c1", ["ParentCallId"] = null, ["Action"] = "ring", ["From"] = "+4930111",
                        ["To"] = "201", ["Internal"] = "no", ["OriginFrom"] = null, ["OriginTo"] = null, ["Direction"] = "incoming", ["Extrainfo"] = null }.ToString(Newtonsoft.Json.Formatting.None));
                    writer.WriteLine("too|many|fields|here");
                    Assert.Equal("Log|Unable to understand command: too|many|fields|here", Next(lines, "Log|Unable"));
                    var state = await State(http, s => s["events"].HasValues);
                    Assert.Equal("alice", (string)state["events"][0]["participant"]);
                    Assert.Equal("+4930111", (string)state["events"][0]["event"]["From"]);

                    // call control from Mirage: answer/hold/unhold arrive as lines; dial names a new call, linked by SetCallId
                    foreach (var command in new[] { "answer", "hold", "unhold" })
                    {
                        (await http.PostAsync($"/participants/alice/{command}/c1", null)).EnsureSuccessStatusCode();
                        Assert.Equal(command + "|c1", Next(lines, command + "|"));
                    }
                    (await http.PostAsync("/participants/alice/dial?number=555", null)).EnsureSuccessStatusCode();
                    var dial = JObject.Parse(Next(lines, "dial|").Substring(5));
                    Assert.Equal("555", (string)dial["Number"]);
                    writer.WriteLine($"SetCallId|{dial["NewCallId"]}|c2");
                    writer.WriteLine("InformEvent|" + new JObject { ["CallId"] = "c2", ["Action"] = "ring", ["Direction"] = "outgoing" }.ToString(Newtonsoft.Json.Formatting.None));
                    await State(http, s => s["calls"]["c2"] != null && s["callIds"].HasValues);
                    (await http.PostAsync($"/participants/alice/hangup/{dial["NewCallId"]}", null)).EnsureSuccessStatusCode();
                    Assert.Equal("hangup|c2", Next(lines, "hangup|"));

                    // as Mirage.UnloadCore: Disconnect, wait for 3xx, blank goodbye; the bridge answers blank and ends
                    writer.WriteLine("Disconnect|alice");
                    Assert.Equal("rfs|300|Disconnected", Next(lines, "rfs|"));
                    writer.WriteLine("");
                    Assert.True(bridge.WaitForExit(20000), "bridge ends after the goodbye");
                    Assert.Empty((await State(http, s => !s["connected"].HasValues))["connected"]);
                }
            }
            finally
            {
                if (bridge != null && !bridge.HasExited)
                    bridge.Kill();
                hub.Kill();
            }
        }
    }
}
