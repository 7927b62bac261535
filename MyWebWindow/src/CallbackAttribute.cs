using System;

namespace MyWebWindow
{
    /// <summary>
    /// Marks a method the page can call by id; a null id means the method name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CallbackAttribute : Attribute
    {
        public CallbackAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }
}
