/*
 * Builds a dotted JavaScript expression chain and evaluates it in a WebWindow's browser. Each Dot
 * method appends one segment and returns the same instance, so calls can be chained. ToString
 * joins the segments with dots and adds a trailing semicolon. JInvoke wraps the expression in a
 * function that returns it as JSON and parses the reply, while Invoke discards the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyWebWindow.Utils;
using Newtonsoft.Json.Linq;

namespace MyWebWindow.Misc
{
    public class JsExpression
    {
        public static void InvokeMultiple(WebWindow dst, params JsExpression[] methods)
        {
            var multiline = JsUtils.MultilineEvalFunction(methods.Select(s => s.ToString()));
            dst.EvaluateJavaScript(multiline);
        }

        private readonly List<string> _chain = new List<string>();

        public JsExpression(string property)
        {
            DotProperty(property);
        }

        public JsExpression(string methodName, params object[] parameters)
        {
            DotMethod(methodName, parameters);
        }

        public JsExpression DotPropertyAssignment(string property, object value)
        {
            // Only the first stringified value is used. The assignment is its own chain segment,
            // so any segment added after it is joined after the value.
            _chain.Add($"{property} = {JsUtils.StringifyParameters(value).First()}");
            return this;
        }

        public JsExpression DotProperty(string property)
        {
            _chain.Add(property);
            return this;
        }

        public JsExpression DotMethod(string methodName, params object[] parameters)
        {
            _chain.Add(JsUtils.BuildInvokeStr(methodName, parameters));
            return this;
        }

        public JToken JInvoke(WebWindow dst)
        {
            var lines = new List<string>()
            {
                "const result = " + ToString(),
                "return JSON.stringify(result);"
            };
            var multiline = JsUtils.MultilineEvalFunction(lines);
            var json = dst.EvaluateJavaScript(multiline);
            // A null or empty reply is treated as an empty JSON object so that parsing still
            // succeeds.
            if (string.IsNullOrEmpty(json))
                json = "{}";

            return JToken.Parse(json);
        }

        public void Invoke(WebWindow dst)
        {
            var multiline = JsUtils.MultilineEvalFunction("const tmp = " + ToString());
            dst.EvaluateJavaScript(multiline);
        }

        public override string ToString()
        {
            // For example, new JsExpression("document").DotMethod(...) yields "document.<call>;".
            return String.Join(".", _chain) + ";";
        }
    }
}
