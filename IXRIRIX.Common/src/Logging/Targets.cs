using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using IXRIRIX.Common.IO;
using Serilog;
using Serilog.Events;

namespace IXRIRIX.Common.Logging
{
    /// <summary>
    /// Writes the log to one file through Serilog.
    /// </summary>
    public class SerilogTarget : ILoggerTarget, IDisposable
    {
        private readonly Serilog.Core.Logger _logger;

        public SerilogTarget(string path)
        {
            Path = path;
            var dir = System.IO.Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // The template writes only the message text, so each file line is the entry's own
            // text. With shared: true, several processes can write the same file, and buffered
            // lines reach the disk within a second.
            _logger = new LoggerConfiguration()
                .MinimumLevel.Verbose()
                .WriteTo.File(path, outputTemplate: "{Message:lj}{NewLine}", shared: true, flushToDiskInterval: TimeSpan.FromSeconds(1))
                .CreateLogger();
        }

        public string Path { get; }

        public void Log(LogEntry entry)
        {
            // The entry is passed as a property value rather than as the template, so braces in
            // its text are not read as placeholders. ":l" writes the string without quotes.
            _logger.Write(ToSerilogLevel(entry.Level), "{Entry:l}", entry.ToString());
        }

        private static LogEventLevel ToSerilogLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Trace: return LogEventLevel.Verbose;
                case LogLevel.Debug: return LogEventLevel.Debug;
                case LogLevel.Info: return LogEventLevel.Information;
                case LogLevel.Warning: return LogEventLevel.Warning;
                case LogLevel.Error: return LogEventLevel.Error;
                // Every other value, including any level above Error, becomes Fatal.
                default: return LogEventLevel.Fatal;
            }
        }

        public void Dispose() => _logger.Dispose();
    }

    /// <summary>
    /// Appends each entry to a plain text file.
    /// </summary>
    public class FileLoggerTarget : LoggerTarget
    {
        private readonly object _sync = new object();

        public FileLoggerTarget(FileName file)
        {
            File = file;
        }

        public FileName File { get; }

        protected override void Write(LogEntry entry)
        {
            // The lock only orders appends made through this instance. The directory is checked on
            // every write, so a folder deleted while the program runs is created again.
            lock (_sync)
            {
                var dir = Path.GetDirectoryName(File.FullPath);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                System.IO.File.AppendAllText(File.FullPath, entry + Environment.NewLine);
            }
        }
    }

    /// <summary>
    /// Keeps the latest entries in memory (for showing or sending the recent log).
    /// </summary>
    public class ListLoggerTarget : ILoggerTarget
    {
        private readonly LinkedList<LogEntry> _entries = new LinkedList<LogEntry>();

        public ListLoggerTarget(int capacity = 1000)
        {
            Capacity = capacity;
        }

        public int Capacity { get; }

        public event EventHandler<LogEntry> EntryAdded;

        public LogEntry[] Entries
        {
            // Returns a copy taken under the lock, so callers can enumerate it while other threads
            // keep logging.
            get { lock (_entries) { var a = new LogEntry[_entries.Count]; _entries.CopyTo(a, 0); return a; } }
        }

        public void Log(LogEntry entry)
        {
            lock (_entries)
            {
                _entries.AddLast(entry);
                // Only the newest Capacity entries are kept, and the oldest are dropped first.
                // With a capacity of 0 or less, nothing is kept, but EntryAdded still fires.
                while (_entries.Count > Capacity)
                {
                    _entries.RemoveFirst();
                }
            }
            // The event is raised outside the lock, so a slow handler does not hold up other
            // threads that are logging.
            EntryAdded?.Invoke(this, entry);
        }
    }

    /// <summary>
    /// Passes on to the inner target only entries at or above the level the branding sets
    /// ("GeneralLogLevel", a <see cref="LogLevel"/> name, Debug when absent); --verbose passes all.
    /// </summary>
    public class BrandingLoggerTarget : ILoggerTarget
    {
        public const string LogLevelKey = "GeneralLogLevel";

        public BrandingLoggerTarget(ILoggerTarget inner)
        {
            Inner = inner;
        }

        public ILoggerTarget Inner { get; }

        /// <summary>
        /// Set to override the branded level (null goes back to the branding).
        /// </summary>
        public LogLevel? MinLevelOverride { get; set; }

        public LogLevel MinLevel
        {
            get
            {
                // The order of precedence is --verbose, then the override, then the branding.
                if (UcEnvironment.Verbose)
                {
                    return LogLevel.Trace;
                }
                if (MinLevelOverride.HasValue)
                {
                    return MinLevelOverride.Value;
                }
                var branded = Branding.Branding.Current?.TryGet(LogLevelKey, out var v) == true ? v as string : null;
                // A missing value, a non-string value or an unknown name all give Debug. Case is
                // ignored.
                return Enum.TryParse(branded, true, out LogLevel level) ? level : LogLevel.Debug;
            }
        }

        public void Log(LogEntry entry)
        {
            // The comparison uses the numeric order of the LogLevel values.
            if (entry.Level >= MinLevel)
            {
                Inner.Log(entry);
            }
        }
    }
}
