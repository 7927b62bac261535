using System;
using System.Linq;
using IXRIRIX.Common.Platform;
using IXRIRIX.Presentation.Windows.Views;
using UC.Domain;

namespace IntegratorX.Shared
{
    /// <summary>
    /// Opens the call toolbar (made from the pass's scope, with its presenter) on the UI thread when
    /// a new call appears in the session's merged call hub and the toolbar is not open.
    /// </summary>
    public class CallToolbarOpener
    {
        private readonly UcSession _session;
        private readonly Func<ToolbarFormView> _makeToolbar;
        private string[] _callIds = new string[0];
        private ToolbarFormView _toolbar;

        public CallToolbarOpener(UcSession session, Func<ToolbarFormView> makeToolbar)
        {
            _session = session;
            _makeToolbar = makeToolbar;
            session.MergedCallHub.MergedCallsChanged += OnMergedCallsChanged;
        }

        private void OnMergedCallsChanged(object sender, EventArgs e)
        {
            var ids = _session.MergedCallHub.MergedCalls.Select(c => c.Id).ToArray();
            var appeared = ids.Except(_callIds).Any();
            _callIds = ids;
            if (appeared)
                UiContext.Execute(Open);
        }

        private void Open()
        {
            if (_toolbar != null && !_toolbar.IsDisposed)
                return;
            _toolbar = _makeToolbar();
            _toolbar.Show();
        }
    }
}
