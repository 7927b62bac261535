using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace IXRIRIX.Common.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>A task that completes (never faults) when the token is cancelled.</summary>
        public static Task WhenCanceled(this CancellationToken token)
        {
            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            token.Register(() => tcs.TrySetResult(true));
            return tcs.Task;
        }

        /// <summary>
        /// The task's result if it completes within <paramref name="milliseconds"/>; otherwise a
        /// <see cref="TimeoutException"/> (or cancellation when the token fires first).
        /// </summary>
        public static async Task<T> GetResultWithin<T>(this Task<T> task, int milliseconds, CancellationToken token = default)
        {
            var delay = Task.Delay(milliseconds, token);
            if (await Task.WhenAny(task, delay).ConfigureAwait(false) == task)
            {
                return await task.ConfigureAwait(false);
            }
            token.ThrowIfCancellationRequested();
            throw new TimeoutException();
        }
    }

    public static class StreamExtensions
    {
        /// <summary>
        /// Reads one message: chunks of up to <paramref name="bufferSize"/> bytes until a read
        /// returns less than a full buffer. Returns an empty array at the end of the stream.
        /// </summary>
        public static async Task<byte[]> ReadFullyAsync(this Stream stream, int bufferSize, CancellationToken token = default)
        {
            var buffer = new byte[bufferSize];
            using (var ms = new MemoryStream())
            {
                int read;
                do
                {
                    read = await stream.ReadAsync(buffer, 0, buffer.Length, token).ConfigureAwait(false);
                    ms.Write(buffer, 0, read);
                } while (read == buffer.Length);
                return ms.ToArray();
            }
        }
    }
}
