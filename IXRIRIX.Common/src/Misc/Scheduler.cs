using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Misc
{
    /// <summary>
    /// Runs actions after a delay, on the given synchronization context (the thread pool when
    /// null). An action scheduled under a key replaces the pending one of that key.
    /// </summary>
    public sealed class Scheduler : IDisposable
    {
        private readonly SynchronizationContext _context;
        private readonly Dictionary<string, CancellationTokenSource> _pending = new Dictionary<string, CancellationTokenSource>();
        private readonly CancellationTokenSource _disposed = new CancellationTokenSource();

        public Scheduler(SynchronizationContext context)
        {
            _context = context;
        }

        public static Scheduler FromCurrentContext() => new Scheduler(SynchronizationContext.Current);

        public void ScheduleAction(TimeSpan delay, Action action) => Schedule(null, delay, action);

        public void ScheduleAction(string key, TimeSpan delay, Action action) => Schedule(key, delay, action);

        public void UnscheduleAction(string key)
        {
            lock (_pending)
            {
                if (_pending.TryGetValue(key, out var cts))
                {
                    _pending.Remove(key);
                    cts.Cancel();
                }
            }
        }

        private void Schedule(string key, TimeSpan delay, Action action)
        {
            // Linked to _disposed, so Dispose cancels every pending action, including those
            // scheduled without a key.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(_disposed.Token);
            if (key != null)
            {
                lock (_pending)
                {
                    // Cancelling the old source first makes only the latest action for a key run.
                    if (_pending.TryGetValue(key, out var old)) old.Cancel();
                    _pending[key] = cts;
                }
            }

            Task.Delay(delay, cts.Token).ContinueWith(t =>
            {
                // The continuation also runs when the delay is cancelled, so a cancelled action
                // has to stop here.
                if (t.IsCanceled) return;
                if (key != null)
                {
                    lock (_pending)
                    {
                        // Only this schedule's own entry is removed, because a newer schedule may
                        // already hold the key.
                        if (_pending.TryGetValue(key, out var current) && current == cts) _pending.Remove(key);
                    }
                }
                Run(action);
            }, TaskScheduler.Default);
        }

        private void Run(Action action)
        {
            SendOrPostCallback run = _ =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // Exceptions are logged and not rethrown, so they never reach the context's
                    // thread or the pool.
                    Logger.Exception(e);
                }
            };
            // Post is asynchronous. Without a context, the action runs on the pool thread of the
            // continuation.
            if (_context != null) _context.Post(run, null);
            else run(null);
        }

        public void Dispose()
        {
            _disposed.Cancel();
        }
    }
}
