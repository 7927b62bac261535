/*
 * Defines the event-bus contract: messages go in through Post, and EventPosted hands listeners an
 * EventPostedEventArgs whose read-only Message holds the posted message.
 */
using System;
using IXRIRIX.Presentation.Services.EventBusMessages;

namespace IXRIRIX.Presentation.Services
{
    /// <summary>
    /// Application-wide messages between parts that don't know each other.
    /// </summary>
    public interface IEventBusService
    {
        void Post(IEventBusMessage message);

        event EventHandler<EventPostedEventArgs> EventPosted;
    }

    public class EventPostedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Accepts null without a check, so Message then reads null.
        /// </summary>
        public EventPostedEventArgs(IEventBusMessage message)
        {
            Message = message;
        }

        public IEventBusMessage Message { get; }
    }
}
