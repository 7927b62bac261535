/*
 * Pulls pieces out of JSON text by scanning characters rather than parsing it into objects.
 * GetArray splits an array's text into its top-level elements. SelectValue follows a
 * slash-separated key path through nested object text, narrowing a working string by one level per
 * key, then passes the final value to Unescape. Brace and bracket counters plus a quote flag keep
 * commas inside strings or nested values from being treated as separators. Whitespace is never
 * trimmed, so element and key text keeps any spacing from the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Addins
{
    public static class LibJson
    {
        public static string[] GetArray(string json)   //赋值返回数组{}分离，逗号分隔
        {
            if (string.IsNullOrEmpty(json)) return new string[] { };

            List<string> jsonList = new List<string>();
            string jsontemp = json;

            int indexBrace = 0;
            int indexBracket = 0;
            int indexQuote = 0;

            // The outer brackets are removed by position, so the last character is dropped
            // whatever it is.
            if (jsontemp[0] == '[')
            {
                jsontemp = jsontemp.Remove(0, 1);
                jsontemp = jsontemp.Remove(jsontemp.Length - 1);
                if (jsontemp.Length == 0) return new string[] { };
            }

            int i = 0;
            while (i < jsontemp.Length)
            {
                // The counters restart for each element because the string is cut down after every
                // top-level comma.
                for (indexBrace = indexBracket = indexQuote = 0; i < jsontemp.Length; i++)
                {
                    if (jsontemp[i] == '{')
                    {
                        indexBrace++;
                    }
                    else if (jsontemp[i] == '}')
                    {
                        indexBrace--;
                    }
                    else if (jsontemp[i] == '[')
                    {
                        indexBracket++;
                    }
                    else if (jsontemp[i] == ']')
                    {
                        indexBracket--;
                    }
                    else if (jsontemp[i] == '\"')
                    {
                        indexQuote = (1 - indexQuote);
                    }
                    else if (jsontemp[i] == '\\')
                    {
                        // For an escaped quote, the flag is toggled here and toggled back when the
                        // loop reaches the quote, so the string state does not change. A doubled
                        // backslash skips its second half so that half cannot escape the next
                        // character.
                        if (jsontemp[i + 1] == '"')
                            indexQuote = (1 - indexQuote);
                        else if (jsontemp[i + 1] == '\\')
                            i++;
                    }

                    // For example, "1,{\"a\":2},3" gives "1" here; the comma inside the braces is
                    // skipped because indexBrace is 1 at that point.
                    if (jsontemp[i] == ',' && indexBrace == 0 && indexBracket == 0 && indexQuote == 0)
                    {
                        jsonList.Add(jsontemp.Substring(0, i));
                        jsontemp = jsontemp.Remove(0, i + 1);
                        // i goes back to 0 because the element and its comma have been removed,
                        // and the break lets the outer loop start a new scan on the shorter
                        // string.
                        i = 0;
                        break;
                    }
                }
            }
            // Whatever follows the last top-level comma is the final element; when the scan runs
            // to the end, i equals the remaining length.
            jsonList.Add(jsontemp.Substring(0, i));

            return jsonList.ToArray();
        }

        public static string Unescape(string escaped)  //转码?
        {
            string result = "";

            if (escaped != null)
            {
                for (int i = 0; i < escaped.Length; i++)
                {
                    // The i + 3 test makes sure both hex digits are present, so "\x41" becomes
                    // 'A'. Other backslash sequences are copied as they are, and non-hex digits
                    // make Convert.ToByte throw.
                    if (i + 3 < escaped.Length && escaped[i] == '\\' && escaped[i + 1] == 'x')
                    {
                        result += Convert.ToChar(Convert.ToByte(escaped.Substring(i + 2, 2), 16)).ToString();
                        // Adding 3 here plus the loop's increment moves past all four characters
                        // of the sequence.
                        i += 3;
                    }
                    else
                    {
                        result += escaped[i].ToString();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 取值
        /// </summary>
        public static string SelectValue(string json, string path, string defaultValue)
        {
            // Returns the value at path, where each '/'-separated segment names a key one object
            // level deeper. Any mismatch or missing key gives defaultValue.
            string jsontemp = json;
            string item = "";
            string value = "";

            int indexColon = 0;
            int indexBrace = 0;
            int indexBracket = 0;
            int indexQuote = 0;
            if (string.IsNullOrEmpty(json) || string.IsNullOrEmpty(path)) return defaultValue;

            // For example, {"a":{"b":"x"}} with path "\"a\"/\"b\"" narrows to {"b":"x"}, then to
            // "x", and returns x.
            foreach (string s in path.Split('/'))
            {
                // Outer braces are removed by position, on the assumption that the text ends with
                // '}'.
                if (jsontemp[0] == '{')
                    jsontemp = jsontemp.Substring(1, jsontemp.Length - 2);
                if (string.IsNullOrEmpty(jsontemp))
                    return defaultValue;

                while (!string.IsNullOrEmpty(jsontemp))
                {
                    // The key is the exact text before the first colon, including quotes and
                    // spaces, so each path segment must match it character for character.
                    indexColon = jsontemp.IndexOf(':');
                    if (indexColon == -1)
                        return defaultValue;
                    item = jsontemp.Substring(0, indexColon);

                    // indexColon is reused as a cursor that moves from just after the colon to the
                    // pair's top-level comma or the end of the text.
                    for (indexBrace = indexBracket = indexQuote = 0, indexColon++; indexColon < jsontemp.Length; indexColon++)
                    {
                        if (jsontemp[indexColon] == '{')
                        {
                            indexBrace++;
                        }
                        else if (jsontemp[indexColon] == '}')
                        {
                            indexBrace--;
                        }
                        else if (jsontemp[indexColon] == '[')
                        {
                            indexBracket++;
                        }
                        else if (jsontemp[indexColon] == ']')
                        {
                            indexBracket--;
                        }
                        else if (jsontemp[indexColon] == '\"')
                        {
                            indexQuote = (1 - indexQuote);
                        }
                        else if (jsontemp[indexColon] == '\\')
                        {
                            if (jsontemp[indexColon + 1] == '"')
                                indexQuote = (1 - indexQuote);
                            else if (jsontemp[indexColon + 1] == '\\')
                                indexColon++;
                        }

                        if (jsontemp[indexColon] == ',' && indexBrace == 0 && indexBracket == 0 && indexQuote == 0)
                            break;
                    }

                    if (item == s)
                    {
                        // The text is cut at the comma, if there is one, and then through the
                        // colon, leaving only the value text to search for the next segment.
                        if (indexColon < jsontemp.Length)
                        {
                            jsontemp = jsontemp.Remove(indexColon);
                            jsontemp = jsontemp.Remove(0, jsontemp.IndexOf(':') + 1);
                        }
                        else
                        {
                            jsontemp = jsontemp.Remove(0, jsontemp.IndexOf(':') + 1);
                        }
                        break;
                    }
                    else
                    {
                        // If no comma follows, this was the last pair and the key was not found.
                        if (indexColon >= jsontemp.Length)
                            return defaultValue;
                        jsontemp = jsontemp.Remove(0, indexColon + 1);
                    }
                }
            }

            // Quoted strings lose their quotes. Numbers, literals, objects and arrays are returned
            // as raw text.
            if (jsontemp[0] == '\"')
            {
                value = jsontemp.Substring(1, jsontemp.Length - 2);
            }
            else
            {
                value = jsontemp;
            }

            return LibJson.Unescape(value);
        }
    }
}
