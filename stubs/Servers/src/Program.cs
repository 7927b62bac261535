// Stand-in servers: one console exe, `StubServers.exe NAME [port]` starts the stand-in whose Name matches on 127.0.0.1.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace StubServers
{
    /// <summary>A stand-in server that tests can also start in-process.</summary>
    public interface IStubServer : IDisposable
    {
        string Name { get; }

        /// <summary>Starts listening on 127.0.0.1 (port 0 picks a free one) and returns the port.</summary>
        int Start(int port);
    }

    /// <summary>A stand-in on HttpListener: each request is handed to Handle on the thread pool.</summary>
    public abstract class HttpStubServer : IStubServer
    {
        private HttpListener _listener;

        public abstract string Name { get; }

        /// <summary>The port it listens on, once started.</summary>
        protected int Port { get; private set; }

        public int Start(int port)
        {
            if (port == 0)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
            }
            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            Task.Run(Loop);
            return port;
        }

        public virtual void Dispose()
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
                _ = Task.Run(() => Handle(ctx));
            }
        }

        protected abstract void Handle(HttpListenerContext ctx);
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var servers = typeof(Program).Assembly.GetTypes()
                .Where(t => typeof(IStubServer).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (IStubServer)Activator.CreateInstance(t)).ToList();
            var server = args.Length > 0 ? servers.FirstOrDefault(s => s.Name.Equals(args[0], StringComparison.OrdinalIgnoreCase)) : null;
            if (server == null)
            {
                Console.Error.WriteLine("usage: StubServers NAME [port]; NAME is one of: " + string.Join(", ", servers.Select(s => s.Name)));
                return -1;
            }
            var port = server.Start(args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine($"{server.Name} listening on 127.0.0.1:{port}");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
