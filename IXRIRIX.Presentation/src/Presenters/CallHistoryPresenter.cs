using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.ViewModels;
using UC.Domain.Managers;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The call history list: the calls of every device, newest first (the latest few for a recent
    /// list), kept current as the history changes and refreshed when the view asks.
    /// </summary>
    public class CallHistoryPresenter : IViewPresenter
    {
        /// <summary>How many calls a recent-calls list shows.</summary>
        public const int RecentCount = 10;

        private readonly ICallHistoryManager _callHistoryManager;
        private SynchronizationContext _ui;
        private IView _view;
        private ICallHistoryFragment _list;

        public CallHistoryPresenter(ICallHistoryManager callHistoryManager)
        {
            _callHistoryManager = callHistoryManager;
        }

        public IView View
        {
            get => _view;
            set
            {
                _view = value;
                // Captured on the thread that binds the view. CallHistoryChanged raised on any
                // other thread is posted back to it.
                _ui = SynchronizationContext.Current;
                _list = value as ICallHistoryFragment;
                if (_list == null)
                    return;
                // Assigned before Show, because Show resets this collection.
                _list.CallHistory = new ObservableCollectionEx<CallHistoryViewModel>();
                Show();
                _callHistoryManager.CallHistoryChanged += OnCallHistoryChanged;
                _list.RefreshCallHistory += OnRefreshCallHistory;
                // Unsubscribes when the view goes, so the manager's event stops holding this
                // presenter.
                value.Gone += (s, e) => _callHistoryManager.CallHistoryChanged -= OnCallHistoryChanged;
                // No args here, so there is no Starting and no Completed. A failure is only
                // logged.
                Refreshed = Refresh(null);
            }
        }

        /// <summary>The refresh made when the view was bound.</summary>
        public Task Refreshed { get; private set; } = Task.CompletedTask;

        private void OnCallHistoryChanged(object sender, System.EventArgs e)
        {
            // With no captured context, or when already on it, the list is rebuilt on the raising
            // thread.
            if (_ui == null || _ui == SynchronizationContext.Current)
                Show();
            else
                _ui.Post(_ => Show(), null);
        }

        private void Show()
        {
            var items = _callHistoryManager.CallHistory.AsEnumerable();
            // A recent list keeps only the first RecentCount items, in the manager's order.
            if (_list.IsRecent)
                items = items.Take(RecentCount);
            _list.CallHistory.Reset(items.Select(i => new CallHistoryViewModel(i)));
        }

        /// <summary>
        /// Discarding the task is fine because Refresh catches and reports its own failures.
        /// </summary>
        private void OnRefreshCallHistory(object sender, AsyncEventArgs e) => _ = Refresh(e);

        private async Task Refresh(AsyncEventArgs e)
        {
            try
            {
                // Starting returning false cancels the refresh, and Completed is not called.
                if (e?.Starting != null && !await e.Starting().ConfigureAwait(true))
                    return;
                await _callHistoryManager.Refresh().ConfigureAwait(true);
                e?.Completed?.Invoke(null);
            }
            catch (Exception ex)
            {
                Logger.Warning("Call history: " + ex.Message);
                e?.Completed?.Invoke(ex);
            }
        }
    }
}
