namespace Addins.MirageAddin
{
    using System;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// A logger that writes to the add-ins' debug log under its category.
    /// </summary>
    internal class DebugLogger : ILogger
    {
        private readonly string _category;

        public DebugLogger(string category)
        {
            _category = category;
        }

        /// <summary>
        /// Scopes are not tracked. A using block accepts the null scope.
        /// </summary>
        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (!IsEnabled(logLevel))
                return;
            // The exception is appended as its full ToString text, stack trace included.
            Utility.DebugLog(_category, $"{logLevel}: {formatter(state, exception)}" + (exception == null ? "" : " " + exception));
        }
    }
}
