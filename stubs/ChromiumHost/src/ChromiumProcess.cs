// Stand-in for the CEF browser engine (CefSharp): the one headless chromium process shared by all
// ChromiumControls of this program. It is started on first use and ended by Shutdown or when the
// program ends (also by a signal); each control gets its own page target in it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ChromiumHost
{
    public static class ChromiumProcess
    {
        private static readonly object Gate = new object();
        private static Process _process;
        private static string _profileDir;
        private static DevToolsConnection _browser;
        private static int _port;

        /// <summary>The chromium binary: $CHROMIUM_PATH, else /usr/bin/chromium, else "chromium" on PATH.</summary>
        public static string ExecutablePath { get; set; } =
            Environment.GetEnvironmentVariable("CHROMIUM_PATH") ??
            (File.Exists("/usr/bin/chromium") ? "/usr/bin/chromium" : "chromium");

        /// <summary>How long to wait for chromium to start listening.</summary>
        public static int StartTimeoutMs { get; set; } = 60000;

        static ChromiumProcess()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Shutdown();
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Shutdown();
        }

        /// <summary>Starts chromium now (otherwise the first page starts it).</summary>
        public static void Start()
        {
            lock (Gate)
                EnsureStarted();
        }

        /// <summary>Opens a new page target and returns its DevTools websocket URL.</summary>
        internal static string NewPage(out string targetId)
        {
            int port;
            lock (Gate)
            {
                EnsureStarted();
                port = _port;
            }

            using (var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}"), Timeout = TimeSpan.FromSeconds(30) })
            {
                var resp = Task.Run(() => http.PutAsync("/json/new?about:blank", new StringContent(""))).GetAwaiter().GetResult();
                var text = Task.Run(() => resp.Content.ReadAsStringAsync()).GetAwaiter().GetResult();
                if (!resp.IsSuccessStatusCode)
                    throw new DevToolsException("chromium refused a new page: " + text);
                var o = JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                targetId = (string)o["id"];
                return (string)o["webSocketDebuggerUrl"];
            }
        }

        internal static void ClosePage(string targetId)
        {
            DevToolsConnection b;
            lock (Gate)
                b = _browser;
            if (b == null || !b.IsOpen || targetId == null)
                return;
            try
            {
                b.Send("Target.closeTarget", new { targetId }, 5000);
            }
            catch (Exception)
            {
                // the page is gone already
            }
        }

        private static void EnsureStarted()
        {
            if (_process != null && !_process.HasExited && _browser != null && _browser.IsOpen)
                return;
            StopLocked();

            _profileDir = Path.Combine(Path.GetTempPath(), "chromiumhost-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_profileDir);
            // Through sh, whose background watcher ends chromium (exec'd in its place) when this program
            // ends, also by a signal, as CEF's processes end with their host.
            var psi = new ProcessStartInfo("/bin/sh",
                "-c '(while kill -0 $PPID && kill -0 $$; do sleep 1; done; kill $$) >/dev/null 2>&1 & exec \"$0\" \"$@\"' " +
                $"\"{ExecutablePath}\" --headless --no-sandbox --disable-gpu --disable-quic --no-first-run --disable-background-networking " +
                "--disable-component-update --disable-sync --disable-extensions --disable-dev-shm-usage --hide-scrollbars --mute-audio " +
                $"--remote-debugging-port=0 --user-data-dir=\"{_profileDir}\" about:blank")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                CreateNoWindow = true,
            };
            var url = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            var p = new Process { StartInfo = psi, EnableRaisingEvents = true };
            // stderr must be drained for as long as chromium runs, or it blocks on a full pipe.
            p.ErrorDataReceived += (s, e) =>
            {
                if (e.Data == null)
                    return;
                var m = Regex.Match(e.Data, @"DevTools listening on (ws://\S+)");
                if (m.Success)
                    url.TrySetResult(m.Groups[1].Value);
            };
            p.OutputDataReceived += (s, e) => { };
            p.Exited += (s, e) => url.TrySetException(new DevToolsException("chromium exited before it was ready"));
            p.Start();
            p.BeginErrorReadLine();
            p.BeginOutputReadLine();
            _process = p;

            if (!url.Task.Wait(StartTimeoutMs))
            {
                StopLocked();
                throw new TimeoutException("chromium did not start within " + StartTimeoutMs + " ms");
            }
            var wsUrl = url.Task.Result;
            _port = new Uri(wsUrl).Port;
            _browser = new DevToolsConnection();
            _browser.ConnectAsync(wsUrl).GetAwaiter().GetResult();
        }

        /// <summary>Closes chromium and every page in it.</summary>
        public static void Shutdown()
        {
            lock (Gate)
                StopLocked();
        }

        private static void StopLocked()
        {
            var p = _process;
            _process = null;
            if (_browser != null)
            {
                try
                {
                    if (_browser.IsOpen && p != null && !p.HasExited)
                        _browser.Send("Browser.close", null, 3000);
                }
                catch (Exception)
                {
                    // killed below
                }
                _browser.Dispose();
                _browser = null;
            }
            if (p != null)
            {
                try
                {
                    if (!p.WaitForExit(5000))
                    {
                        p.Kill();
                        p.WaitForExit(3000);
                    }
                }
                catch (Exception)
                {
                    // already gone
                }
                p.Dispose();
            }
            if (_profileDir != null)
            {
                try
                {
                    Directory.Delete(_profileDir, true);
                }
                catch (Exception)
                {
                    // chromium may still hold files for a moment
                }
                _profileDir = null;
            }
        }
    }
}
