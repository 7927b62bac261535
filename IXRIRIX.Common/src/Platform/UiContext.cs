using System;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Platform
{
    /// <summary>
    /// The UI thread's synchronization context, captured by <see cref="Initialize"/> on that thread.
    /// </summary>
    public static class UiContext
    {
        private static SynchronizationContext _context;
        private static int _threadId;

        public static bool IsInitialized => _context != null;

        public static void Initialize()
        {
            _context = SynchronizationContext.Current ?? new SynchronizationContext();
            _threadId = Thread.CurrentThread.ManagedThreadId;
        }

        public static bool IsUiThread => _context == null || Thread.CurrentThread.ManagedThreadId == _threadId;

        /// <summary>
        /// Runs the action on the UI thread: at once when called there (or before initialization),
        /// otherwise posted. Errors are logged.
        /// </summary>
        public static void Execute(Action action)
        {
            if (IsUiThread)
            {
                action();
                return;
            }
            _context.Post(_ =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            }, null);
        }

        public static void Execute(Func<Task> action)
        {
            Action run = async () =>
            {
                try
                {
                    await action();
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            };
            Execute(run);
        }
    }
}
