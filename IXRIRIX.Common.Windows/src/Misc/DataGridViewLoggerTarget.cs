using System.Windows.Forms;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Windows.Extensions;

namespace IXRIRIX.Common.Windows.Misc
{
    /// <summary>Shows log entries (at <see cref="LoggerTarget.CurrentLevel"/> and above) as rows of a grid: time, level, source, message.</summary>
    public class DataGridViewLoggerTarget : LoggerTarget
    {
        private readonly DataGridView _grid;

        public DataGridViewLoggerTarget(DataGridView grid)
        {
            _grid = grid;
            // Columns are only added to an empty grid. A grid with its own columns gets the four
            // cells in this order: time, level, member, message.
            if (_grid.Columns.Count == 0)
            {
                _grid.Columns.Add("Time", "Time");
                _grid.Columns.Add("Level", "Level");
                _grid.Columns.Add("Source", "Source");
                _grid.Columns.Add("Message", "Message");
                // The message column takes the width left over.
                _grid.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }

        protected override void Write(LogEntry entry)
        {
            if (_grid.IsDisposed) return;
            _grid.SmartInvoke(() =>
            {
                // An exception is appended on a line of its own below the message.
                var message = entry.Exception == null ? entry.Message : entry.Message + "\n" + entry.Exception;
                var row = _grid.Rows.Add(entry.TimeStamp.ToString("HH:mm:ss.fff"), entry.Level, entry.Member, message);
                // Scrolls so that the newest row is shown.
                _grid.FirstDisplayedScrollingRowIndex = row;
            });
        }
    }
}
