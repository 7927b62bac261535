using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.EventArgs
{
    /// <summary>
    /// A request from a view for work its presenter does asynchronously. The presenter awaits
    /// <see cref="Starting"/> first (false cancels the work), then always calls
    /// <see cref="Completed"/> with the failure or null.
    /// </summary>
    public class AsyncEventArgs : System.EventArgs
    {
        public Func<Task<bool>> Starting { get; set; }

        public Action<Exception> Completed { get; set; }
    }

    public class LoginAsyncEventArgs : AsyncEventArgs
    {
        /// <summary>
        /// True when the login was not asked for by the user (auto login).
        /// </summary>
        public bool IsAuto { get; set; }
    }

    public class DownloadAsyncEventArgs : AsyncEventArgs
    {
        public CancellationToken CancellationToken { get; set; }
    }

    /// <summary>
    /// Asks the presenter for the fragments that make up a configuration page.
    /// </summary>
    public class FragmentsConfigMenuItemViewModelEventArgs : System.EventArgs
    {
        public FragmentsConfigMenuItemViewModelEventArgs(ViewModels.ConfigMenuItemViewModel item)
        {
            Item = item;
        }

        public ViewModels.ConfigMenuItemViewModel Item { get; }

        public Action<IEnumerable<IFragment>, Exception> Completed { get; set; }
    }

    public class ConfigMenuItemViewModelEventArgs : System.EventArgs
    {
        public ConfigMenuItemViewModelEventArgs(ViewModels.ConfigMenuItemViewModel item)
        {
            Item = item;
        }

        public ViewModels.ConfigMenuItemViewModel Item { get; }
    }

    public class MoveConfigMenuItemViewModelEventArgs : ConfigMenuItemViewModelEventArgs
    {
        public MoveConfigMenuItemViewModelEventArgs(ViewModels.ConfigMenuItemViewModel item, int newIndex)
            : base(item)
        {
            NewIndex = newIndex;
        }

        public int NewIndex { get; }
    }
}
