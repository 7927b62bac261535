using System;

namespace MyWebWindow
{
    /// <summary>
    /// Marks a method bound to a DOM event of the elements matching the selector once the page
    /// has loaded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EventHandlerAttribute : Attribute
    {
        public EventHandlerAttribute(string selector, string eventType)
        {
            Selector = selector;
            EventType = eventType;
        }

        public string Selector { get; }
        public string EventType { get; }
        public bool StopPropagation { get; set; }
        public bool PreventDefault { get; set; }
        public bool Capture { get; set; }
    }
}
