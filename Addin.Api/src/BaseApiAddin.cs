using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using IXRIRIX.AddinHost;
using IXRIRIX.AddinHost.Models;
using IXRIRIX.Common;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Extensibility.WebServer;
using IXRIRIX.Common.Logging;
using Newtonsoft.Json;

namespace Addin.Api
{
    /// <summary>
    /// The API add-in: while loaded and enabled it serves the REST API (ApiV1Controller under
    /// BaseRoute) on the web server, adds the ApiDevice for calls outsiders report, and posts the
    /// host's events as JSON to every address registered through RegisterApiAddress (the events
    /// meant for one address only to that one).
    /// </summary>
    public abstract class BaseApiAddin : AddinBase
    {
        public const string BaseRoute = "api/v1";
        private const string HelperExe = "IntegratorHelper.exe";

        private readonly IAddinHost _host;
        private readonly IWebServerExtensibility _webServer;
        /// <summary>
        /// Each post gives up after 10 seconds, so an address that never answers holds up only its
        /// own queue.
        /// </summary>
        private readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        /// <summary>
        /// Keyed by address, case-insensitively, so addresses that differ only in case share one
        /// entry. Each value is the last queued post for that address. Every access happens under a
        /// lock on this dictionary.
        /// </summary>
        private readonly Dictionary<string, Task> _clients = new Dictionary<string, Task>(StringComparer.OrdinalIgnoreCase);
        private ApiV1Controller _controller;

        protected BaseApiAddin(IAddinHost addinHost, IWebServerExtensibility webServer) : base("ApiAddin", "API")
        {
            _host = addinHost;
            _webServer = webServer;
            // Preferences.Saved is static, so any instance's Save is passed on as this add-in's
            // AddinPreferencesChanged.
            Preferences.Saved += (s, e) => AddinPreferencesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The registered applications changed.</summary>
        public event EventHandler AddinPreferencesChanged;

        public ApiDevice Device { get; private set; }

        /// <summary>The addresses events are posted to.</summary>
        public string[] Clients
        {
            get
            {
                lock (_clients)
                    return _clients.Keys.ToArray();
            }
        }

        public override async Task Load(string cfg)
        {
            var configuration = Configuration.Load(cfg);
            // When disabled, nothing is registered; Unload still works because it checks each part
            // for null, and removing a handler that was never added has no effect.
            if (!configuration.Enabled)
                return;
            Device = new ApiDevice();
            await Device.Load(new DeviceLoadInfo { Id = "ApiDevice", DeviceName = "API", DeviceType = DeviceType.API }).ConfigureAwait(false);
            _host.AddDevice(Device);
            _controller = new ApiV1Controller(BaseRoute, this, _host);
            _webServer.RegisterController(_controller);
            _host.Event += HostOnEvent;
        }

        public override async Task Unload()
        {
            // Unsubscribe first so no event is queued while the controller and device are taken
            // down.
            _host.Event -= HostOnEvent;
            if (_controller != null)
                _webServer.UnregisterController(_controller);
            _controller = null;
            if (Device != null)
            {
                _host.RemoveDevice(Device);
                await Device.Unload().ConfigureAwait(false);
                Device = null;
            }
            // Clearing only forgets the chains; posts already queued are not cancelled and still
            // run.
            lock (_clients)
                _clients.Clear();
        }

        /// <summary>Turns the https binding of the port on or off (IntegratorHelper, as administrator).</summary>
        public async Task EnableSsl(int port, bool enable)
        {
            var (code, _) = await RunHelper($"--action={(enable ? "ENABLE" : "DISABLE")} --name=SSL --params=\"port={port}\"", true).ConfigureAwait(false);
            if (code != 0)
                throw new InvalidOperationException($"Could not {(enable ? "enable" : "disable")} secure sockets on port {port} ({code})");
        }

        public async Task<bool> CheckSslEnabled(int port)
        {
            var (code, output) = await RunHelper($"--action=PRINT --name=SSL --params=\"port={port}\"", false).ConfigureAwait(false);
            if (code != 0)
                throw new InvalidOperationException($"Could not check secure sockets on port {port} ({code})");
            // The helper reports the binding as a line "SSL=True"; a missing line or any other
            // value counts as disabled.
            return output.Split('\n').Any(l => l.Trim().Equals("SSL=True", StringComparison.OrdinalIgnoreCase));
        }

        private static Task<(int code, string output)> RunHelper(string args, bool elevated) => Task.Run(() =>
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, HelperExe);
            // The "runas" verb needs the shell, and the shell cannot redirect output. An elevated
            // run therefore always yields empty output, which EnableSsl does not read.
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
                // Read all output before waiting, or a full pipe can stall the helper while we
                // wait for it to exit.
                var output = runas ? "" : p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, output);
            }
        });

        private void HostOnEvent(object sender, AddinHostEventEventArgs e)
        {
            if (e.Event is RegisterApiAddressEventModel register)
            {
                // A relative or malformed address, or a missing Api feature, drops the
                // registration without calling HandleNewClient.
                if (!Uri.TryCreate(register.ApiAddress, UriKind.Absolute, out _) || !_host.CheckFeature(ControlledFeature.Api))
                {
                    Logger.Warning("API address refused: " + register.ApiAddress);
                    return;
                }
                lock (_clients)
                {
                    // Registering again keeps the existing chain, so posts already queued for that
                    // address keep their order.
                    if (!_clients.ContainsKey(register.ApiAddress))
                        _clients[register.ApiAddress] = Task.CompletedTask;
                }
                _host.HandleNewClient(register.ApiAddress);
                return;
            }
            // Serialized once, outside the lock, and the same text is sent to every recipient.
            var json = JsonConvert.SerializeObject(e.Event, Shared.SerializerSettings);
            lock (_clients)
            {
                // A null RecipientId goes to every address; otherwise only the matching one gets
                // it. ToArray is needed because the loop replaces dictionary values.
                foreach (var address in _clients.Keys.Where(a => e.RecipientId == null || string.Equals(a, e.RecipientId, StringComparison.OrdinalIgnoreCase)).ToArray())
                    _clients[address] = _clients[address].ContinueWith(_ => Post(address, json)).Unwrap();
            }
        }

        /// <summary>Posts one event; the events of one address go out one after the other.</summary>
        private async Task Post(string address, string json)
        {
            try
            {
                using (var content = new StringContent(json, Encoding.UTF8, "application/json"))
                using (var rs = await _http.PostAsync(address, content).ConfigureAwait(false))
                {
                    if (!rs.IsSuccessStatusCode)
                        Logger.Warning($"API event to {address}: {(int)rs.StatusCode}");
                }
            }
            catch (Exception ex)
            {
                Logger.Warning($"API event to {address}: {ex.Message}");
            }
        }
    }
}
