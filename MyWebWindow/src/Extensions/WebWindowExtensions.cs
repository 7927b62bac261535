/*
 * Drives the page in a WebWindow from C#. Most helpers turn a function name and arguments into one
 * script statement through JsUtils.BuildInvokeStrWithSemicolon, pass it to EvaluateJavaScript, and
 * hand back the browser's string result. The JSON variants parse that string with JToken.Parse, so
 * the script must return valid JSON text. Selector-based helpers rely on page-side functions such
 * as getText or setCss being defined before they are called.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MyWebWindow.Misc;
using MyWebWindow.Native;
using MyWebWindow.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MyWebWindow.Extensions
{
    public static partial class WebWindowExtensions
    {

        /// <summary>
        /// No script runs here; the element just holds the window and selector for later calls.
        /// </summary>
        public static WebElement GetElement(this WebWindow w, string selector)
        {
            return new WebElement(w, selector);
        }


        public static void WaitForImageLoaded(this WebWindow w, string selector)
        {
            // The do-while pumps platform events before the first check so pending UI work can
            // progress; the caller blocks until IsImageLoaded reports true.
            do
            {
                Platform.Current.DoEvents();
            } while (!IsImageLoaded(w, selector));
        }

        public static void AppendCss(this WebWindow w, string newCss)
        {
            new JsExpression("appendCss", newCss).Invoke(w);
        }

        /// <summary>
        /// A script result equal to this exact text is treated the same as null.
        /// </summary>
        const string MacNull = "<null>";
        internal static void RegisterEventHandler(this WebWindow w, string selector, string eventType, string innerId, bool stopPropagation = false, bool preventDefault = false, bool capture = false)
        {
            // Null, empty or "<null>" means success; any other returned text becomes the message
            // of a JavaScriptException.
            var result = w.Invoke("registerEventHandler", selector, eventType, innerId, stopPropagation, preventDefault, capture);
            if (result == MacNull)
                result = null;
            if (!string.IsNullOrEmpty(result))
                    throw new JavaScriptException(result);
        }
        public static string GetText(this WebWindow w, string selector)
        {
            return w.Invoke("getText", selector);
        }
        public static string GetAttr(this WebWindow w, string selector, string attr)
        {
            return w.Invoke("getAttr", selector, attr);
        }

        public static string SetAttr(this WebWindow w, string selector, string attr, string value)
        {
            return w.Invoke("setAttr", selector, attr, value);
        }

        public static string GetCss(this WebWindow w, string selector, string prop)
        {
            return w.Invoke("getCss", selector, prop);
        }

        public static string SetCss(this WebWindow w, string selector, string prop, string value)
        {
            return w.Invoke("setCss", selector, prop, value);
        }

        public static void RemoveClass(this WebWindow w, string selector, string className)
        {
            w.Invoke("removeClass", selector, className );
        }

        public static void AddClass(this WebWindow w, string selector, string className)
        {
            w.Invoke("addClass", selector, className);
        }

        public static void SetText(this WebWindow w, string selector, string value)
        {
            w.Invoke("setText",selector, value);
        }

        public static string GetValue(this WebWindow w, string selector)
        {
            return w.Invoke("getValue", selector);
        }

        public static JToken InvokeAsJson(this WebWindow w, string method, params object[] parameters)
        {
            // Throws if the script result is not parseable JSON.
            return JToken.Parse(w.Invoke(method, parameters));
        }


        /// <summary>
        /// Invoke multiple methods, joined with newlines.
        /// </summary>
        public static string InvokeMultiple(this WebWindow w, IEnumerable<KeyValuePair<string, object[]>> methods)
        {
            // Each pair's key is a function name and its value the arguments; the calls are built
            // separately and combined by MultilineEvalFunction, so the whole batch costs one
            // EvaluateJavaScript round trip.
            var str = JsUtils.MultilineEvalFunction(methods.Select(s => JsUtils.BuildInvokeStrWithSemicolon(s.Key, s.Value)));
            return w.EvaluateJavaScript(str);
        }

        /// <summary>
        /// Invokes a JavaScript function automaitcally handling string encoding and decoding.
        /// </summary>
        /// <param name="w"></param>
        /// <param name="method">Method or function eg. window.getText</param>
        /// <param name="parameters">Parameters for that method, automatically encodes and decodes them.</param>
        /// <returns></returns>
        public static string Invoke(this WebWindow w, string method, params object[] parameters)
        {
            string ret = JsUtils.BuildInvokeStrWithSemicolon(method, parameters);
            // The result is whatever text the browser returns for the built statement.
            return w.EvaluateJavaScript(ret);
        }

        public static JToken EvaluateJavaScriptAsJson(this WebWindow w, string js)
        {
            return JToken.Parse(w.EvaluateJavaScript(js));
        }


        public static void SetValue(this WebWindow w, string selector, object value)
        {
            w.Invoke("setValue", selector, value);
        }

        public static string AppendMultipleHtml(this WebWindow w, string targetId, IEnumerable<string> html)
        {
            // The list goes over as a single JSON-array string argument, e.g. ["<p>a</p>","<b/>"],
            // so the page function must parse it itself.
            var str = JsonConvert.SerializeObject(html.ToArray());
            return w.Invoke("appendMultipleHtml", targetId, str);
        }

        public static string AppendHtml(this WebWindow w, string targetId, string html)
        {
            return w.Invoke("appendHtml", targetId, html);
        }

        public static string GetElementProperty(this WebWindow w, string elementId, string property)
        {
            // Only elementId is escaped and single-quoted; property is inserted as written, so a
            // path such as style.width also works.
            return w.EvaluateJavaScript($"document.getElementById('{elementId.JavaScriptEncode()}').{property}");
        }/// <summary>
         /// Like document.body.offsetWidth / document.body.offsetHeight except accounts for padding on client size 
         /// </summary>
         /// <param name="w"></param>
         /// <returns></returns>
        public static Size GetBodySize(this WebWindow w)
        {
            // getContentSize must return a JSON array of width then height; [800,600] gives
            // Size(800, 600), and a non-array result fails this cast.
            var res = (JArray) w.InvokeAsJson("getContentSize");
            return new Size(res[0].Value<int>(), res[1].Value<int>());
        }
    }
}
