using System;
using System.Threading;
using IXRIRIX.Common.Logging;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Services.EventBusMessages;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The application's event bus: a message posted from any thread reaches the subscribers on the
    /// UI thread the bus was made on (or at once, when it was made off one).
    /// </summary>
    public class EventBusService : IEventBusService
    {
        private readonly SynchronizationContext _ui = SynchronizationContext.Current;

        public event EventHandler<EventPostedEventArgs> EventPosted;

        public void Post(IEventBusMessage message)
        {
            Logger.Trace($"Event bus: {message}");
            var args = new EventPostedEventArgs(message);
            if (_ui == null || _ui == SynchronizationContext.Current)
                EventPosted?.Invoke(this, args);
            else
                _ui.Post(_ => EventPosted?.Invoke(this, args), null);
        }
    }
}
