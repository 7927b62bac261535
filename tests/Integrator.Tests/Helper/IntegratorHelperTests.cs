using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Extensibility.Pipes;
using IXRIRIX.Common.Windows.Native;
using IXRIRIX.Common.Windows.Utils;
using IXRIRIX.Extensibility.Pipes.Default;
using IXRIRIX.Extensibility.Pipes.NetFramework;
using Microsoft.Win32;
using Xunit;

namespace Integrator.Tests.Helper
{
    /// <summary>IntegratorHelper.exe (029) run through its own Main, as the OS or the client starts it.</summary>
    // The tests that host the client's pipe Integrator-<session> run one at a time: in one process all its servers share one listener.
    [Collection("ClientPipe")]
    public class IntegratorHelperTests
    {
        /// <summary>
        /// The helper's Main is invoked in-process, and its int return value is the exit code.
        /// </summary>
        private static readonly MethodInfo Main = Assembly.Load("IntegratorHelper").EntryPoint;
        // What the helper prints also goes to %TEMP%\IntegratorHelper<pid>.out; read from there, the console is shared.
        private static readonly string OutFile = Path.Combine(Path.GetTempPath(), $"IntegratorHelper{Process.GetCurrentProcess().Id}.out");

        private static (int Code, string[] Out) Run(params string[] args)
        {
            // The lock makes concurrent runs take turns on the shared .out file. Reading from the
            // recorded length returns only this run's lines.
            lock (OutFile)
            {
                // The program (re)creates its .out file when its type starts: start it before measuring.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(Main.DeclaringType.TypeHandle);
                var before = File.Exists(OutFile) ? ReadOut().Length : 0;
                var code = (int)Main.Invoke(null, new object[] { args });
                // Splitting on both '\r' and '\n' and dropping empty entries handles CRLF line
                // ends.
                return (code, ReadOut().Substring(before).Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        private static string ReadOut()
        {
            // ReadWrite sharing lets the file be read while the helper still holds it open for
            // writing.
            using (var r = new StreamReader(new FileStream(OutFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return r.ReadToEnd();
            }
        }

        [Fact]
        public void Ssl_is_enabled_printed_and_disabled_for_a_port()
        {
            // Certificates are named after the port, so a free port keeps runs from finding each
            // other's certificates.
            var port = ProgramScope.FreePort();
            var p = "--params=port=" + port;
            Assert.Equal(new[] { "SSL=False" }, Run("--action=PRINT", "--name=SSL", p).Out);

            Assert.Equal(0, Run("--action=ENABLE", "--name=SSL", p).Code);
            Assert.Equal(new[] { "SSL=True" }, Run("--action=PRINT", "--name=SSL", p).Out);
            // ENABLE installs a root CA and an API certificate, both named after the port. The API
            // certificate carries localhost as a DNS alternative name.
            Assert.Single(CertificateUtils.FindCertificates(StoreName.Root, StoreLocation.LocalMachine, "IntegratorCA-" + port));
            var api = Assert.Single(CertificateUtils.FindCertificates(StoreName.My, StoreLocation.LocalMachine, "IntegratorApi-" + port));
            Assert.Contains("localhost", api.GetNameInfo(X509NameType.DnsFromAlternativeName, false));
            Assert.Equal("CN=IntegratorApi-" + port, ServedCertificate(port));

            Assert.Equal(0, Run("--action=DISABLE", "--name=SSL", p).Code);
            Assert.Equal(new[] { "SSL=False" }, Run("--action=PRINT", "--name=SSL", p).Out);
            Assert.Empty(CertificateUtils.FindCertificates(StoreName.My, StoreLocation.LocalMachine, "IntegratorApi-" + port));
        }

        /// <summary>The certificate an HTTP listener on https://localhost:port/ (as the local API's) presents.</summary>
        private static string ServedCertificate(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"https://localhost:{port}/");
            listener.Start();
            try
            {
                // Answers exactly one request, so GetResponse below returns.
                listener.GetContextAsync().ContinueWith(t => t.Result.Response.Close());
                var request = (HttpWebRequest)WebRequest.Create($"https://localhost:{port}/");
                string subject = null;
                // Captures the presented subject. Returning true lets the request finish whatever
                // the chain errors.
                request.ServerCertificateValidationCallback = (s, cert, chain, errors) => (subject = cert.Subject) != null;
                request.GetResponse().Dispose();
                return subject;
            }
            finally
            {
                // Closing in finally frees the port even when the request throws.
                listener.Close();
            }
        }

        [Fact]
        public void CallTo_handler_is_registered_printed_and_removed()
        {
            Assert.Equal(0, Run("--action=ENABLE", "--name=CALLTO").Code);
            Assert.Equal(new[] { "CALLTO=True" }, Run("--action=PRINT", "--name=CALLTO").Out);
            var command = (string)Registry.ClassesRoot.OpenSubKey(@"tel\shell\open\command").GetValue("");
            // The tel: handler runs the helper's DIAL action with the URL quoted as %1.
            Assert.EndsWith("IntegratorHelper.exe\" --action=DIAL --name=CALLTO --params=\"%1\"", command);

            Assert.Equal(0, Run("--action=DISABLE", "--name=CALLTO").Code);
            Assert.Equal(new[] { "CALLTO=False" }, Run("--action=PRINT", "--name=CALLTO").Out);
            // DISABLE removes the whole tel key, not just its command.
            Assert.Null(Registry.ClassesRoot.OpenSubKey("tel"));
        }

        [Fact]
        public void SelfTest_flips_every_integration_and_restores_it()
        {
            // Nine lines: three initial values, the same three flipped, then the three restored.
            // For example "SSL=False", then "SSL=True", then "SSL=False" again.
            var (code, values) = Run("--action=SELFTEST", "--name=ALL");
            Assert.Equal(0, code);
            Assert.Equal(9, values.Length);
            Assert.Equal(values.Take(3), values.Skip(6));
            Assert.Equal(values.Take(3).Select(Flip), values.Skip(3).Take(3));

            string Flip(string l) => l.EndsWith("True") ? l.Replace("True", "False") : l.Replace("False", "True");
        }

        [Fact]
        public void Bad_command_line_exits_with_minus_one()
        {
            // Both an unaccepted prefix and an unknown action exit with -1.
            Assert.Equal(-1, Run("IntegratorHelper:DIAL").Code);
            Assert.Equal(-1, Run("--action=FLY", "--name=AWAY").Code);
        }

        /// <summary>Records what arrives on the pipe.</summary>
        private class Handler : IPipesMessageHandler
        {
            /// <summary>
            /// Messages arrive on the pipe server's thread. Next waits up to 10 s for one.
            /// </summary>
            public readonly BlockingCollection<string> Received = new BlockingCollection<string>();

            public Task<byte[]> HandleMessage(byte[] received)
            {
                Received.Add(Encoding.UTF8.GetString(received));
                return Task.FromResult(new byte[0]);
            }

            public string Next()
            {
                Assert.True(Received.TryTake(out var s, 10000), "nothing arrived on the pipe");
                return s;
            }
        }

        [Theory]
        [InlineData(typeof(NetFrameworkNamedPipesServer))]
        [InlineData(typeof(DefaultNamedPipesServer))]
        public async Task Commands_reach_the_handler_on_the_clients_pipe(Type serverType)
        {
            var server = (INamedPipesExtensibility)Activator.CreateInstance(serverType);
            var cts = new CancellationTokenSource();
            // The server runs until cancelled. Its task is checked for completion at the end.
            var run = server.Run(cts.Token);
            var handler = new Handler();
            // The helper finds the client's pipe by the Windows session id, so the handler is
            // registered under that name.
            await server.AddHandler("Integrator-" + Process.GetCurrentProcess().SessionId, handler);
            // The fake client is started first, so RUN finds the client already running.
            var client = StartFakeClient("user=alice");
            try
            {
                Assert.Equal(0, Run("--action=DIAL", "--name=CALLTO", "--params=tel:+4930123").Code);
                Assert.Equal("{\"command\":\"dial\",\"args\":\"tel:+4930123\"}", handler.Next());
                Assert.Equal(0, Run("--action=DIAL", "--name=LYNC", "--params=<tel:4930>").Code);
                Assert.Equal("{\"command\":\"dial\",\"args\":\"4930\"}", handler.Next());
                // A sip URI is refused, and nothing is sent: the next message handled is the show
                // command.
                Assert.Equal(-1, Run("--action=DIAL", "--name=LYNC", "--params=<sip:bob@example.com>").Code);
                Assert.Equal(0, Run("IntegratorLaunch:SHOW,configuration").Code);
                Assert.Equal("{\"command\":\"show\",\"args\":\"configuration\"}", handler.Next());

                // No arguments: the TAPI dialer takes the make-call request queued for it.
                File.AppendAllText(Tapi32.RequestQueueFile, "555123\n");
                Assert.Equal(0, Run().Code);
                Assert.Equal("{\"command\":\"dial\",\"args\":\"555123\"}", handler.Next());

                // The client already runs for this user: nothing is restarted.
                Assert.Equal(0, Run("--action=RUN", "--name=INTEGRATOR", "--params=user=alice").Code);
                Assert.False(client.HasExited);
            }
            finally
            {
                // Waiting for the exit releases the copied shell so its file can be deleted.
                client.Kill();
                client.WaitForExit();
                File.Delete(client.StartInfo.FileName);
            }
            cts.Cancel();
            // Cancelling must stop the server within 10 s; the run task has to finish before the
            // delay.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(10000)));
        }

        /// <summary>
        /// A stand-in for the running client process as Mono runs it: a shell copied as "mono", its command line
        /// naming the client IntegratorHelper looks for beside itself (IntegratorX.exe, else Integrator.exe) and the
        /// user; returned once it runs under that name.
        /// </summary>
        private static Process StartFakeClient(string user)
        {
            var dir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            var client = Path.Combine(dir, File.Exists(Path.Combine(dir, "IntegratorX.exe")) ? "IntegratorX.exe" : "Integrator.exe");
            // A fresh directory lets the copy be named exactly "mono" without clashing with other
            // runs.
            var mono = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "mono");
            Directory.CreateDirectory(Path.GetDirectoryName(mono));
            File.Copy("/bin/sh", mono);
            // The shell says it runs, then waits reading its stdin, which stays open until it is killed.
            var p = Process.Start(new ProcessStartInfo(mono, $"-c \"echo; read x\" {client} {user}")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // Reading the echoed line proves the process is running before it is returned.
            p.StandardOutput.ReadLine();
            return p;
        }
    }
}
