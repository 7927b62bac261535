using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Extensions
{
    /// <summary>Helpers the device transports use.</summary>
    public static class DeviceTransportExtensions
    {
        /// <summary>Hands each chunk read to the async callback, in order, until the stream ends or the token is cancelled.</summary>
        public static async Task ReadForeverAsync(this Stream stream, CancellationToken token, Func<byte[], int, Task> callback, int bufferSize = 4096)
        {
            var buffer = new byte[bufferSize];
            while (!token.IsCancellationRequested)
            {
                // Socket streams ignore the token once a read is pending, so the read is raced
                // against the token; the abandoned read ends when the owner closes the stream.
                var pending = stream.ReadAsync(buffer, 0, buffer.Length, token);
                if (await Task.WhenAny(pending, token.WhenCanceled()).ConfigureAwait(false) != pending)
                    throw new OperationCanceledException(token);
                var read = await pending.ConfigureAwait(false);
                if (read == 0)
                    break;
                await callback(buffer, read).ConfigureAwait(false);
            }
        }

        /// <summary>Writes the exception to the log.</summary>
        public static void Log(this Exception e) => Logger.Exception(e);
    }
}
