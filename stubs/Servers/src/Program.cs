// Stand-in servers: one console exe, `StubServers.exe NAME [port]` starts the stand-in whose Name matches on 127.0.0.1.
using System;
using System.Linq;
using System.Threading;

namespace StubServers
{
    /// <summary>A stand-in server that tests can also start in-process.</summary>
    public interface IStubServer : IDisposable
    {
        string Name { get; }

        /// <summary>Starts listening on 127.0.0.1 (port 0 picks a free one) and returns the port.</summary>
        int Start(int port);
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
