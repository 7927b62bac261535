/*
 * Embedded browser contract: load HTML or navigate, run script returning text, raise script
 * events.
 */
using System;

namespace MyWebWindow.Native
{
    public interface IBrowser
    {
        string Url { get; }

        void LoadHtml(string html);

        string EvaluateJavaScript(string func);

        event EventHandler<JavaScriptEventEventArgs> JavaScriptEvent;

        string SaveHtml();

        void Navigate(string uri);
    }
}
