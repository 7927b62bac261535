using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace IXRIRIX.Common.Logging
{
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Exception = 5,
    }

    public class LogEntry
    {
        public LogEntry(LogLevel level, string message, Exception exception = null, string member = null, string file = null, int line = 0)
        {
            // Local time when the entry is created, not when a target writes it.
            TimeStamp = DateTime.Now;
            Level = level;
            Message = message ?? string.Empty;
            Exception = exception;
            Member = member;
            // Backslashes become '/' so a Windows caller path also reduces to its bare name on
            // other systems: "C:\src\Logging\Logger.cs" gives "Logger".
            Source = file == null ? null : Path.GetFileNameWithoutExtension(file.Replace('\\', '/'));
            Line = line;
            // The logging caller's thread, captured now because targets may write on another
            // thread.
            ThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        public DateTime TimeStamp { get; }
        public LogLevel Level { get; }
        public string Message { get; }
        public Exception Exception { get; }
        public string Member { get; }
        public string Source { get; }
        public int Line { get; }
        public int ThreadId { get; }

        /// <summary>
        /// One line (plus the exception text, if any): time, level, thread, Class.Member and the message.
        /// </summary>
        public override string ToString()
        {
            // Without a source file, only the member is shown; a null member prints as empty.
            var where = Source == null ? Member : $"{Source}.{Member}";
            var text = $"{TimeStamp:yyyy-MM-dd HH:mm:ss.fff} [{Level}] ({ThreadId}) {where}: {Message}";
            return Exception == null ? text : text + Environment.NewLine + Exception;
        }
    }

    public interface ILoggerTarget
    {
        void Log(LogEntry entry);
    }

    /// <summary>
    /// A target that drops entries below <see cref="CurrentLevel"/>.
    /// </summary>
    public abstract class LoggerTarget : ILoggerTarget
    {
        /// <summary>
        /// Trace, the lowest level, lets every entry through.
        /// </summary>
        public LogLevel CurrentLevel { get; set; } = LogLevel.Trace;

        public void Log(LogEntry entry)
        {
            // Levels compare numerically: CurrentLevel Warning passes Warning, Error and
            // Exception.
            if (entry.Level >= CurrentLevel)
            {
                Write(entry);
            }
        }

        protected abstract void Write(LogEntry entry);
    }

    /// <summary>
    /// The application log: every entry goes to each target in <see cref="Targets"/>. A failing
    /// target never breaks the caller.
    /// </summary>
    public static class Logger
    {
        public static LoggerTargetCollection<ILoggerTarget> Targets { get; } = new LoggerTargetCollection<ILoggerTarget>();

        /// <summary>
        /// The compiler fills `member`, `file` and `line` from the call site; explicit arguments
        /// override them. Trace() with no arguments logs only the location.
        /// </summary>
        public static void Trace(string message = "", [CallerMemberName] string member = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
            => Log(new LogEntry(LogLevel.Trace, message, null, member, file, line));

        public static void Debug(string message, [CallerMemberName] string member = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
            => Log(new LogEntry(LogLevel.Debug, message, null, member, file, line));

        public static void Info(string message, [CallerMemberName] string member = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
            => Log(new LogEntry(LogLevel.Info, message, null, member, file, line));

        public static void Warning(string message, [CallerMemberName] string member = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
            => Log(new LogEntry(LogLevel.Warning, message, null, member, file, line));

        public static void Error(string message, [CallerMemberName] string member = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
            => Log(new LogEntry(LogLevel.Error, message, null, member, file, line));

        public static void Exception(Exception exception, string message = null, [CallerMemberName] string member = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
            => Log(new LogEntry(LogLevel.Exception, message ?? exception?.Message, exception, member, file, line));

        public static void Log(LogEntry entry)
        {
            // Works on a snapshot, so targets added or removed meanwhile, even by a target, don't
            // disturb the loop, and the lock isn't held while targets write.
            foreach (var target in Targets.ToArray())
            {
                try
                {
                    target.Log(entry);
                }
                catch
                {
                    // a broken target must not break the caller
                }
            }
        }
    }

    /// <summary>
    /// Thread-safe list of targets (targets are added while other threads log).
    /// </summary>
    public class LoggerTargetCollection<T>
    {
        private readonly List<T> _items = new List<T>();

        public void Add(T item)
        {
            // Every member locks the private list, so callers cannot take or hold this lock.
            lock (_items) _items.Add(item);
        }

        public bool Remove(T item)
        {
            lock (_items) return _items.Remove(item);
        }

        public void Clear()
        {
            lock (_items) _items.Clear();
        }

        public int Count
        {
            // A snapshot that may be stale as soon as it returns.
            get { lock (_items) return _items.Count; }
        }

        public T[] ToArray()
        {
            lock (_items) return _items.ToArray();
        }
    }
}
