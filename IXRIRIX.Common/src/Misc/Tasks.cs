using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Misc
{
    /// <summary>
    /// A background loop that can be cancelled and awaited.
    /// </summary>
    public sealed class RunningTask : IDisposable
    {
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        private RunningTask(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public Task Task { get; private set; }

        public static RunningTask Start(Func<CancellationToken, Task> body, string name = null)
        {
            var rt = new RunningTask(name);
            // Task.Run unwraps the body's task, so Task completes only when the loop itself ends.
            rt.Task = Task.Run(() => body(rt._cts.Token));
            return rt;
        }

        public void Cancel()
        {
            // The check keeps Dispose repeatable. Cancel on a disposed source would throw, but
            // IsCancellationRequested is already true after the first Dispose.
            if (!_cts.IsCancellationRequested) _cts.Cancel();
        }

        /// <summary>
        /// Cancels and waits for the loop to end; with <paramref name="silent"/> its failure (or
        /// cancellation) is logged instead of thrown.
        /// </summary>
        public async Task CancelAndWait(bool silent)
        {
            Cancel();
            try
            {
                // When silent is false, both cancellation and failure reach the caller.
                await Task.ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (silent)
            {
            }
            catch (Exception e) when (silent)
            {
                Logger.Exception(e, Name);
            }
        }

        public void Dispose()
        {
            Cancel();
            // Disposing cancels the loop but does not wait for it to end.
            _cts.Dispose();
        }
    }

    /// <summary>An async mutual exclusion: <c>using (await l.LockAsync()) { ... }</c>.</summary>
    public sealed class AsyncLock
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public async Task<IDisposable> LockAsync(CancellationToken token = default)
        {
            await _semaphore.WaitAsync(token).ConfigureAwait(false);
            return new Releaser(() => _semaphore.Release());
        }

        internal sealed class Releaser : IDisposable
        {
            private Action _release;

            public Releaser(Action release)
            {
                _release = release;
            }

            /// <summary>
            /// Exchange makes a second Dispose do nothing, so the semaphore is never released
            /// twice.
            /// </summary>
            public void Dispose() => Interlocked.Exchange(ref _release, null)?.Invoke();
        }
    }

    /// <summary>One async lock per key.</summary>
    public sealed class AsyncDuplicateLock
    {
        private readonly Dictionary<object, Tuple<SemaphoreSlim, int>> _locks = new Dictionary<object, Tuple<SemaphoreSlim, int>>();

        public async Task<IDisposable> LockAsync(object key)
        {
            SemaphoreSlim s;
            lock (_locks)
            {
                _locks.TryGetValue(key, out var t);
                s = t?.Item1 ?? new SemaphoreSlim(1, 1);
                // Item2 counts holders and waiters for the key. For example, two callers give 2,
                // and the entry is removed when the count returns to 0, so the dictionary does not
                // grow.
                _locks[key] = Tuple.Create(s, (t?.Item2 ?? 0) + 1);
            }
            // The wait happens outside the dictionary lock, so other keys are not blocked.
            await s.WaitAsync().ConfigureAwait(false);
            return new AsyncLock.Releaser(() =>
            {
                lock (_locks)
                {
                    var t = _locks[key];
                    if (t.Item2 == 1) _locks.Remove(key);
                    else _locks[key] = Tuple.Create(t.Item1, t.Item2 - 1);
                }
                s.Release();
            });
        }
    }

    /// <summary>Many readers or one writer, awaited.</summary>
    public sealed class AsyncReaderWriterLock
    {
        private readonly SemaphoreSlim _writer = new SemaphoreSlim(1, 1);
        private readonly SemaphoreSlim _readerGate = new SemaphoreSlim(1, 1);
        private int _readers;

        public async Task<IDisposable> ReaderLockAsync()
        {
            await _readerGate.WaitAsync().ConfigureAwait(false);
            try
            {
                // The first reader takes the writer semaphore on behalf of all readers, and the
                // last reader releases it. While the first reader waits for a writer, it holds the
                // gate, so later readers queue behind it.
                if (++_readers == 1) await _writer.WaitAsync().ConfigureAwait(false);
            }
            finally
            {
                _readerGate.Release();
            }
            return new AsyncLock.Releaser(() =>
            {
                // Dispose cannot await, so the release waits for the gate synchronously.
                _readerGate.Wait();
                try
                {
                    if (--_readers == 0) _writer.Release();
                }
                finally
                {
                    _readerGate.Release();
                }
            });
        }

        public async Task<IDisposable> WriterLockAsync()
        {
            // A writer gets in only when no reader group holds _writer.
            await _writer.WaitAsync().ConfigureAwait(false);
            return new AsyncLock.Releaser(() => _writer.Release());
        }
    }
}
