/*
 * Turns C# values into JavaScript source text. StringifyParameters converts each argument into a
 * JavaScript literal, and BuildInvokeStr joins those literals into a call expression, optionally
 * ended with a semicolon. Every JSON conversion uses one static settings object, created once in
 * the static constructor. The remaining helpers wrap a selector in a jQuery call or wrap code in a
 * function that runs at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MyWebWindow.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MyWebWindow.Utils
{
    public static class JsUtils
    {
        /// <summary>
        /// Shared by every serialization here: compact output, and enums nested inside objects are
        /// written as their names.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings;

        static JsUtils()
        {
            SerializerSettings = new JsonSerializerSettings()
            {
                Formatting = Newtonsoft.Json.Formatting.None,
            };
            SerializerSettings.Converters.Add(new StringEnumConverter());
        }

        public static string JQuerySelector(string selector)
        {
            return $@"$(""{selector.JavaScriptEncode()}"")";
        }

        public static string MultilineEvalFunction(IEnumerable<string> lines)
        {
            // The immediately invoked function lets the lines use return and keeps their variables
            // local.
            return "(function() { " + string.Join(Environment.NewLine, lines) + " })()";
        }

        public static string MultilineEvalFunction(string multiline)
        {
            return "(function() { " + multiline + " })()";
        }

        /// <summary>
        /// Null becomes an empty string and enums become their names; other reference types are
        /// sent as JSON.parse of their serialized form.
        /// </summary>
        public static IEnumerable<string> StringifyParameters(params object[] parameters)
        {
            // Select is lazy, so the conversion runs only when the result is enumerated, here by
            // String.Join.
            return parameters.Select(s =>
            {
                if (s == null)
                    s = string.Empty;

                // Lower-cased so that C# True becomes the JavaScript literal true.
                if (s is bool b1)
                    return b1.ToString().ToLower();

                // The enum's name then goes through the string branch below, so DayOfWeek.Monday
                // becomes the quoted text Monday.
                if (s.GetType().IsEnum)
                    s = s.ToString();

                if (s is string m)
                    return "\"" + m.JavaScriptEncode() + "\"";
                
                // Char and date values are sent as JSON strings; other value types use the invariant culture.
                if (s is char || s is DateTime || s is DateTimeOffset)
                    return JsonConvert.SerializeObject(s, SerializerSettings);
                // The invariant culture makes 1.5 come out as 1.5 even where the current culture
                // writes 1,5.
                if (s.GetType().IsValueType)
                    return s is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : s.ToString();

                // The JSON text goes back through StringifyParameters as a string, so it is quoted
                // inside the JSON.parse call.
                return BuildInvokeStr("JSON.parse", JsonConvert.SerializeObject(s, SerializerSettings));
            });
        }

        public static string BuildInvokeStrWithSemicolon(string method, params object[] parameters)
        {
            return BuildInvokeStr(method, parameters) + ";";
        }

        public static string BuildInvokeStr(string method, params object[] parameters)
        {
            var stringifiedParameters = StringifyParameters(parameters);
            // For example, BuildInvokeStr("f", 1, true) gives f(1, true).
            return method + "(" + String.Join(", ", stringifiedParameters) + ")";
        }
    }
}
