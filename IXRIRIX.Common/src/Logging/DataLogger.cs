using System;
using System.IO;
using System.Text;
using IXRIRIX.Common.IO;

namespace IXRIRIX.Common.Logging
{
    /// <summary>
    /// Direction of protocol data. Devices spell the two directions several ways; the spellings of
    /// one direction share a value.
    /// </summary>
    public enum DataDirection
    {
        In = 0,
        Received = In,
        Receive = In,
        RX = In,
        Rx = In,
        Out = 1,
        Send = Out,
        Transmit = Out,
        TX = Out,
        Tx = Out,
    }

    public interface IDataLoggerTarget
    {
        void Log(DateTime time, string type, DataDirection direction, string data);
    }

    /// <summary>
    /// Protocol traces of the devices (what was sent to and received from the phone system).
    /// </summary>
    public static class DataLogger
    {
        public static LoggerTargetCollection<IDataLoggerTarget> Targets { get; } = new LoggerTargetCollection<IDataLoggerTarget>();

        public static void Log(string type, DataDirection direction, string data)
        {
            var now = DateTime.Now;
            foreach (var target in Targets.ToArray())
            {
                try
                {
                    target.Log(now, type, direction, data ?? string.Empty);
                }
                catch
                {
                    // a broken target must not break the device
                }
            }
        }

        public static void Log(string type, DataDirection direction, byte[] data, Encoding encoding = null)
        {
            Log(type, direction, data == null ? string.Empty : (encoding ?? Encoding.UTF8).GetString(data));
        }
    }

    /// <summary>
    /// Writes the traces to one file per data type and day in a folder (null: the "Logs" folder
    /// under AppData). Traces carry passwords and personal data, so they are written only when the
    /// branding log level is Trace or the program runs with --verbose.
    /// </summary>
    public class DataFileLoggerTarget : IDataLoggerTarget
    {
        private readonly object _sync = new object();

        public DataFileLoggerTarget(FileName folder)
        {
            Folder = folder ?? FileName.AppData.ChangeKey("Logs");
        }

        public FileName Folder { get; }

        public bool IsEnabled
        {
            get
            {
                if (UcEnvironment.Verbose)
                {
                    return true;
                }
                var branded = Branding.Branding.Current?.TryGet(BrandingLoggerTarget.LogLevelKey, out var v) == true ? v as string : null;
                return Enum.TryParse(branded, true, out LogLevel level) && level == LogLevel.Trace;
            }
        }

        public void Log(DateTime time, string type, DataDirection direction, string data)
        {
            if (!IsEnabled)
            {
                return;
            }

            var file = Folder.ChangeKey($"{Sanitize(type)}_{time:ddMMyyyy}.log").FullPath;
            var arrow = direction == DataDirection.In ? "<<" : ">>";
            lock (_sync)
            {
                Directory.CreateDirectory(Folder.FullPath);
                File.AppendAllText(file, $"{time:HH:mm:ss.fff} {arrow} {data}{Environment.NewLine}");
            }
        }

        private static string Sanitize(string s)
        {
            s = string.IsNullOrEmpty(s) ? "Data" : s;
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                s = s.Replace(c, '_');
            }
            return s;
        }
    }
}
