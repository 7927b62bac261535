/*
 * Runs one background named-pipe server loop per registered name and passes each chunk of bytes
 * read from a connected client to that name's message handler. The concurrent handlers dictionary
 * is the state shared by registration, removal and shutdown. AddHandler cancels and awaits any
 * existing server for the name before starting a new loop. Run only waits for its token and then
 * cancels every server together.
 */
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Extensibility.Pipes;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Utils;

namespace IXRIRIX.Extensibility.Pipes.NetFramework
{
    public class NetFrameworkNamedPipesServer : INamedPipesExtensibility
    {
        #region Overrides
        
        public async Task Run(CancellationToken token)
        {
            // Handlers keep serving in their own loops while this awaits cancellation.
            await token.WhenCanceled();

            await Die();
        }

        public async Task AddHandler(string name, IPipesMessageHandler handler)
        {
            // Awaiting the old server first frees its pipe instance, which matters because each
            // pipe is created with a limit of one instance.
            await RemoveHandler(name);
            _handlers[name] = NamedServer.CreateAndRun(name, handler);
        }

        public async Task RemoveHandler(string name)
        {
            if (_handlers.TryRemove(name, out var server)) await server.Cancel();
        }

        #endregion

        #region Private methods

        /// <summary>
        ///     Soft shutdown of all handlers
        /// </summary>
        private async Task Die()
        {
            // All servers are cancelled concurrently, and the dictionary is cleared only after
            // every cancellation task finishes.
            await TaskUtils.SilentWhenAll(_handlers.Values.Select(s => s.Cancel()));
            _handlers.Clear();
        }

        #endregion

        #region Private variables

        private readonly ConcurrentDictionary<string, NamedServer> _handlers = new ConcurrentDictionary<string, NamedServer>();

        #endregion

        private class NamedServer
        {
            private readonly RunningTask _task;

            public NamedServer(RunningTask task)
            {
                _task = task;
            }

            #region Public and overriden methods

            public static NamedServer CreateAndRun(string name, IPipesMessageHandler handler)
            {
                return new NamedServer(RunningTask.Start(async token =>
                {
                    NamedPipeServerStream next = null; // Mono: disposing the instance drops a client that connected meanwhile, so it serves the next one
                    // Each pass serves one client connection, and the loop repeats until the token
                    // is cancelled.
                    do
                    {
                        NamedPipeServerStream pipeServer = null;
                        try
                        {
                            var s = new PipeSecurity();
                            // Grants read and write to the built-in Users group, so processes
                            // running under ordinary user accounts can connect.
                            s.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), PipeAccessRights.Write | PipeAccessRights.Read, AccessControlType.Allow));

                            // Reuses the instance kept from the previous client if there is one;
                            // otherwise it creates an inbound-only byte-mode pipe with one allowed
                            // instance.
                            pipeServer = next ?? NamedPipeServerStreamConstructors.New(name, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 0, 0, s);
                            // Clearing the field hands ownership to pipeServer, so the finally
                            // block disposes it if this pass fails.
                            next = null;
                            using var reg = token.Register(pipeServer.Dispose); // Mono: WaitForConnectionAsync ignores the token
                            await pipeServer.WaitForConnectionAsync(token);
                            while (pipeServer.IsConnected)
                            {
                                // Read the request from the client.
                                var client = (Stream) pipeServer;
                                // ReSharper disable once MethodSupportsCancellation
                                var bytes = await client.ReadFullyAsync(1024);
                                // A zero-length read means the client closed, so the read loop
                                // ends.
                                if (bytes.Length > 0) await handler.HandleMessage(bytes);
                                else break; // Mono: IsConnected stays true after the client closes
                            }
                            // After a clean disconnect the instance moves into next, which keeps
                            // finally from disposing it and lets the next pass reuse it.
                            pipeServer.Disconnect();
                            (next, pipeServer) = (pipeServer, null);
                        }
                        catch (System.Exception e)
                        {
                            // Exceptions caused by cancellation end the loop quietly; any other
                            // error is logged, and the loop retries with a fresh pipe.
                            if (e is System.OperationCanceledException || e is System.ObjectDisposedException && token.IsCancellationRequested)
                                break;
                            Logger.Exception(e);
                        }
                        finally
                        {
                            // ReSharper disable once ConstantConditionalAccessQualifier
                            pipeServer?.Dispose();
                        }
                    } while (!token.IsCancellationRequested);
                    // Disposes the idle instance kept for reuse when the loop exits.
                    next?.Dispose();
                }, "NamedPipesThread"));
            }

            public Task Cancel()
            {
                return _task.CancelAndWait(true);
            }

            #endregion
        }
    }
}
