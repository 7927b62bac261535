/*
 * Bridges a local peer process and a SignalR hub over two named pipes whose names come from a
 * shared base name. Main reads the hub URL, participant, token and pipe base name from args[0] to
 * args[3], then connects the pipes, starts the hub connection, registers the participant and
 * relays messages until the peer sends an empty line. Each line read from the "_tx" pipe becomes a
 * hub call, with '|' separating the method name from its arguments. Hub events and log text go
 * back to the peer on the "_rx" pipe as '|'-separated lines through one lock-guarded writer,
 * because hub handlers, reconnect and logging may run on other threads.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace Addins.Mirage.Server
{
    /// <summary>
    /// Scope handle that disposes its state on the first Dispose call if the state is IDisposable;
    /// any later call does nothing.
    /// </summary>
    internal class DisposableObject : IDisposable
    {
        private bool disposedValue;
        private object _state;

        internal DisposableObject(object state)
        {
            _state = state;
        }

        /// <summary>
        /// With disposing false the state is not disposed, but the reference is still dropped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (_state is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
                _state = null;

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Every level is enabled. Only the formatted text reaches the callback; level, event id and
    /// category are dropped.
    /// </summary>
    internal class CallbackLogger : Microsoft.Extensions.Logging.ILogger
    {
        private Action<string> _logCallback;

        public IDisposable BeginScope<TState>(TState state)
        {
            return new DisposableObject(state);
        }

        internal CallbackLogger(Action<string> logCallback)
        {
            _logCallback = logCallback;
        }

        public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel)
        {
            return true;
        }

        /// <summary>
        /// Exceptions from the formatter or the callback are swallowed, so a failed pipe write
        /// while logging does not reach the SignalR client code that is logging.
        /// </summary>
        public void Log<TState>(Microsoft.Extensions.Logging.LogLevel logLevel, Microsoft.Extensions.Logging.EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            try
            {
                _logCallback.Invoke(formatter(state, exception));
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Hands out one shared logger for every category, created on the first request. Disposing it
    /// only sets a flag.
    /// </summary>
    internal class CallbackLogFactory : Microsoft.Extensions.Logging.ILoggerProvider
    {
        private bool disposedValue;
        private CallbackLogger _logger;
        private Action<string> _logCallback;

        public Microsoft.Extensions.Logging.ILogger CreateLogger(string categoryName)
        {
            if (_logger == null)
            {
                _logger = new CallbackLogger(_logCallback);
            }
            return _logger;
        }

        public CallbackLogFactory(Action<string> logCallback)
        {
            _logCallback = logCallback;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }

    internal class Program
    {
        static HubConnection _octi;
        static string _participant;
        static string _token;
        static string _url;
        static StreamWriter _clientWriter;
        private static object _writeLock = new object();

        /// <summary>
        /// Fewer than four arguments throws on indexing. The steps must run in this order: Log
        /// writes through _clientWriter, which InitStreams sets, and Connect needs a started hub.
        /// </summary>
        static async Task Main(string[] args)
        {
            _url = args[0];
            _participant = args[1];
            _token = args[2];
            using (var client = new NamedPipeClientStream(args[3] + "_rx"))
            {
                using (var server = new NamedPipeServerStream(args[3] + "_tx"))
                {
                    InitStreams(client, server);

                    await InitSignalRAsync();
                    await ConnectParticipantAsync();
                    await RunMessageLoopAsync(server);
                    await StopSignalRAsync();

                    // Sends an empty line as the last message, the same marker the message loop
                    // treats as a hang-up.
                    WriteToClient("");
                }
            }
        }

        private static async Task ConnectParticipantAsync()
        {
            Log($"Connect participant {_participant}...");
            // The same participant and token are sent again after every automatic reconnect.
            await _octi.SendAsync("Connect", _participant, _token);
        }

        private static async Task StopSignalRAsync()
        {
            Log("Stop...");
            await _octi.StopAsync();
            Log("Dispose...");
            await _octi.DisposeAsync();
        }

        private static async Task RunMessageLoopAsync(NamedPipeServerStream server)
        {
            using (var serverReader = new StreamReader(server))
            {
                while (true)
                {
                    // ReadLine returns null at end of stream. Null and empty both end the loop.
                    var line = serverReader.ReadLine();
                    try
                    {
                        if (string.IsNullOrEmpty(line))
                        {
                            // Client has hung up.
                            return;
                        }

                        // Since '|' splits the fields, an argument cannot contain '|'. For
                        // example, "Answer|42" becomes SendAsync("Answer", "42"). A line with four
                        // or more fields is logged and skipped, and continue skips the "Finished"
                        // log.
                        var parms = line.Split('|');
                        if (parms.Length == 1)
                        {
                            await _octi.SendAsync(parms[0]);
                        }
                        else if (parms.Length == 2)
                        {
                            await _octi.SendAsync(parms[0], parms[1]);
                        }
                        else if (parms.Length == 3)
                        {
                            await _octi.SendAsync(parms[0], parms[1], parms[2]);
                        }
                        else
                        {
                            Log($"Unable to understand command: {line}");
                            continue;
                        }
                        Log($"Finished sending {parms[0]} to Mirage");
                    }
                    catch (Exception exc)
                    {
                        // Only the exception type name is reported, and the loop keeps reading.
                        Log($"{exc.GetType().Name} while handling command: {line}");
                    }
                }
            }
        }

        private static async Task InitSignalRAsync()
        {
            // The hub client's own log output goes through Log, so it reaches the peer as "Log|"
            // lines.
            _octi = new HubConnectionBuilder()
                    .WithUrl(_url)
                    .WithAutomaticReconnect()
                    .ConfigureLogging(loggingBuilder => loggingBuilder.AddProvider(new CallbackLogFactory(Log)))
                    .Build();

            _octi.Reconnected += Reconnected;

            // Each handler sends a line that starts with the event name, followed by its
            // arguments. For example, rfs with code 3 and message "busy" becomes "rfs|3|busy".
            _octi.On<int, string>("rfs", rfs);
            _octi.On<string>("dial", dial);
            _octi.On<string>("answer", answer);
            _octi.On<string>("hangup", hangup);
            _octi.On<string>("hold", hold);
            _octi.On<string>("unhold", unhold);

            await _octi.StartAsync();
        }

        private static void InitStreams(NamedPipeClientStream client, NamedPipeServerStream server)
        {
            // Blocks until the peer connects to "_tx", and only then connects to "_rx". The peer
            // must therefore open "_tx" before it waits for a connection on "_rx".
            server.WaitForConnection();
            client.Connect();
            _clientWriter = new StreamWriter(client);
        }

        private static void WriteToClient(string message)
        {
            // The lock keeps lines from concurrent writers from interleaving. Flush sends each
            // line to the peer at once.
            lock (_writeLock)
            {
                _clientWriter.WriteLine(message);
                _clientWriter.Flush();
            }
        }
        private static async Task Reconnected(string arg)
        {
            Log($"Reconnected");
            // After an automatic reconnect, the participant is registered again with the original
            // credentials.
            await _octi.SendAsync("Connect", _participant, _token);
        }
        private static void rfs(int code, string message)
        {
            WriteToClient($"rfs|{code}|{message}");
        }
        private static void dial(string parameters)
        {
            WriteToClient($"dial|{parameters}");
        }
        private static void answer(string callId)
        {
            WriteToClient($"answer|{callId}");
        }
        private static void unhold(string ucId)
        {
            WriteToClient($"unhold|{ucId}");
        }
        private static void hold(string callId)
        {
            WriteToClient($"hold|{callId}");
        }
        private static void hangup(string callId)
        {
            WriteToClient($"hangup|{callId}");
        }
        private static void Log(string message)
        {
            // Log text is tagged "Log|" so the peer can tell it apart from hub events.
            WriteToClient($"Log|{message}");
        }
    }
}
