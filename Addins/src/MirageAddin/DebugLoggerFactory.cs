namespace Addins.MirageAddin
{
    using System;
    using System.Linq;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// A factory for creating DebugLogger objects.
    /// </summary>
    /// <seealso cref="Microsoft.Extensions.Logging.ILoggerProvider"/>
    /// <seealso cref="System.IDisposable"/>
    internal class DebugLoggerFactory : ILoggerProvider, IDisposable
    {
        private bool disposedValue;
        private DebugLogger _logger;

        /// <summary>
        /// Creates a new ILogger instance.
        /// </summary>
        /// <param name="categoryName">The category name for messages produced by the logger.</param>
        /// <returns>
        /// Returns the ILogger instance. If the type is already created, then returns it. Otherwise, creates
        /// a new one from new.
        /// </returns>
        public ILogger CreateLogger(string categoryName)
        {
            // One logger is shared for the factory's lifetime; its category is the first name
            // requested, and later category names are ignored.
            if (_logger == null)
            {
                _logger = new DebugLogger(categoryName);
            }

            // Every caller gets this same instance, whatever category it asked for.
            return _logger;
        }

        /// <summary>
        /// Disposes the managed resources (when called with true), and the unmanaged resources (when called with false)
        /// </summary>
        /// <param name="disposing">Indicates if managed resources should be released, as well as unmanaged.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only sets the flag; the cached logger is neither disposed nor cleared, and
            // CreateLogger keeps working afterwards.
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        /// <summary>
        /// Disposes the logger factory, and all the managed and unmanaged resources that is uses.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
