/*
 * Runs one background listening task per registered pipe name and passes each message that a
 * client sends on that pipe to the handler registered for the name. AddHandler stops any server
 * already under that name before starting a new one. RemoveHandler cancels a server and waits for
 * it. Run waits for its token, then cancels all remaining servers together and clears the map.
 * Each server loop serves one client at a time, and a stream whose client disconnected normally is
 * kept to wait for the next client.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Extensibility.Pipes;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Utils;

namespace IXRIRIX.Extensibility.Pipes.Default
{
    public class DefaultNamedPipesServer : INamedPipesExtensibility
    {
        /// <summary>
        /// Maps each pipe name to its server. Whoever removes an entry must cancel that server.
        /// </summary>
        private readonly ConcurrentDictionary<string, NamedServer> _handlers = new ConcurrentDictionary<string, NamedServer>();

        public DefaultNamedPipesServer() { }

        public async Task Run(CancellationToken token)
        {
            await token.WhenCanceled();
            await Die();
        }
        public async Task AddHandler(String name, IPipesMessageHandler handler)
        {
            // Stopping the old server first keeps its task from running on, untracked, after its
            // entry is overwritten.
            await RemoveHandler(name);
            _handlers[name] = NamedServer.CreateAndRun(name, handler);
        }
        
        public async Task RemoveHandler(String name)
        {
            // TryRemove succeeds for only one caller, so each server is cancelled once through
            // this path.
            if (_handlers.TryRemove(name, out NamedServer s))
            {
                await s.Cancel();
            }
        }

        private async Task Die()
        {
            // All servers are cancelled concurrently, and the map is cleared only after their
            // tasks have been awaited.
            await TaskUtils.SilentWhenAll(_handlers.Values.Select(s => s.Cancel()));
            _handlers.Clear();
        }

        class NamedServer
        {
            private readonly RunningTask _task;

            public NamedServer(RunningTask task)
            {
                _task = task;
            }

            public static NamedServer CreateAndRun(String name, IPipesMessageHandler handler)
            {
                return new NamedServer(RunningTask.Start(async (token) =>
                {
                    NamedPipeServerStream next = null; // Mono: disposing the instance drops a client that connected meanwhile, so it serves the next one
                    do
                    {
                        NamedPipeServerStream pipeServer = null;

                        try
                        {
                            // The pipe is inbound only, allows any number of instances, uses byte
                            // mode and asynchronous I/O. A stream kept from the previous client is
                            // used before a new one is created.
                            pipeServer = next ?? new NamedPipeServerStream(name, PipeDirection.In, 
                                maxNumberOfServerInstances: -1,
                                transmissionMode: PipeTransmissionMode.Byte, 
                                options: PipeOptions.Asynchronous);
                            // Clearing this means that a stream which fails in this pass is
                            // disposed only by the finally block and is not handed on again.
                            next = null;

                            using var reg = token.Register(pipeServer.Dispose); // Mono: WaitForConnectionAsync ignores the token
                            // On cancellation this ends the loop, either as
                            // OperationCanceledException or, if disposal wins, as a logged error
                            // after which the while condition sees the cancelled token.
                            await pipeServer.WaitForConnectionAsync(token);

                            while (pipeServer.IsConnected)
                            {
                                // Each non-empty read is passed to the handler as one whole
                                // message.
                                var bytes = await pipeServer.ReadFullyAsync(1024);
                                if (bytes.Length != 0)
                                {
                                    await handler.HandleMessage(bytes);
                                }
                                else break; // Mono: IsConnected stays true after the client closes
                            }
                            // The tuple swap moves the disconnected stream into next, so the
                            // finally block does not dispose it and the next pass reuses it.
                            pipeServer.Disconnect();
                            (next, pipeServer) = (pipeServer, null);
                        }
                        catch (OperationCanceledException)
                        {
                            // Cancellation, access denial and an unsupported platform stop this
                            // server for good.
                            break;
                        }
                        catch (UnauthorizedAccessException)    // http://referencesource.microsoft.com/#System.Core/System/IO/Pipes/NamedPipeServerStream.cs,524
                        {
                            break;
                        }
                        catch (PlatformNotSupportedException)    // http://referencesource.microsoft.com/#System.Core/System/IO/Pipes/NamedPipeServerStream.cs,384
                        {
                            break;
                        }
                        catch (Exception e)
                        {
                            // Any other error is logged, and the loop retries on a fresh stream.
                            Logger.Exception(e);
                        }
                        finally
                        {
                            // A stream that failed is disposed here before the loop waits for the
                            // next client on a new one.
                            pipeServer?.Dispose();
                        }

                    } while (!token.IsCancellationRequested);
                    // The stream kept for reuse is disposed once the loop has ended.
                    next?.Dispose();
                }, "NamedPipesThread"));
            }

            /// <summary>
            /// Cancels the server's task and waits for it to finish.
            /// </summary>
            public Task Cancel() => _task.CancelAndWait(true);
        }
    }
}
