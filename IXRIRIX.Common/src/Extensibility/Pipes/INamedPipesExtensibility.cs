using System.Threading;
using System.Threading.Tasks;

namespace IXRIRIX.Common.Extensibility.Pipes
{
    /// <summary>
    /// Named-pipe listeners for outside programs: each handler gets the bytes a client writes to the pipe of its name.
    /// </summary>
    public interface INamedPipesExtensibility
    {
        /// <summary>Runs until the token is cancelled, then stops every listener.</summary>
        Task Run(CancellationToken token);

        /// <summary>Starts listening on the pipe <paramref name="name"/>, replacing any handler of that name.</summary>
        Task AddHandler(string name, IPipesMessageHandler handler);

        Task RemoveHandler(string name);
    }

    public interface IPipesMessageHandler
    {
        /// <summary>Handles one message (everything a client wrote before closing); the pipes are one-way, the reply is unused.</summary>
        Task<byte[]> HandleMessage(byte[] received);
    }
}
