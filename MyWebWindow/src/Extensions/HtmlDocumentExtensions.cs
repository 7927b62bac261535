/*
 * Rewrites the src and href attributes across a parsed HTML document through a caller-supplied
 * callback, letting the caller remap URLs in place before the document is used.
 */
using System;
using System.Linq;
using HtmlAgilityPack;

namespace MyWebWindow.Extensions
{
    public static class HtmlDocumentExtensions
    {
        static readonly string[] UrlAttribs = new[] { "src", "href"};
        public static void FixUrls(this HtmlDocument doc, Func<string, string> callback)
        {
            // Visits every descendant node, not only elements that usually carry URLs.
            foreach (var descendant in doc.DocumentNode.Descendants())
            {
                foreach (var urlAttrib in UrlAttribs)
                {
                    // Matching is by exact attribute name, and only the first attribute with that
                    // name is considered.
                    var att = descendant.Attributes.FirstOrDefault(f => f.Name == urlAttrib);
                    if (att == null)
                        continue;
                    var result = callback(att.Value);
                    // A null result from the callback leaves the attribute unchanged.
                    if (result!=null)
                        att.Value = result;
                }
            }
        }
    }
}
