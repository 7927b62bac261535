/*
 * Maps between a few MIME types and file extensions in both directions, matching
 * case-insensitively.
 */
using System;
using System.IO;

namespace MyWebWindow.Utils
{
    public static class MimeTypeHelper
    {
        public static string GuessExtensionByMimeTypes(string mimeType)
        {
            switch (mimeType.ToLower())
            {
                case "image/png":
                    return ".png";
                case "image/gif":
                    return ".gif";
                default:
                    // Only PNG and GIF can be mapped back to an extension; any other MIME type
                    // throws NotSupportedException.
                    throw new NotSupportedException(mimeType);
            }
        }
        public static string GuessMimeTypeByExtension(string name)
        {
            switch (Path.GetExtension(name).ToLower())
            {
                case ".css":
                    return "text/css";
                case ".html":
                case ".htm":
                    return "text/html";
                case ".js":
                    return "text/javascript";
                case ".png":
                    return "image/png";
                case ".gif":
                    return "image/gif";
                default:
                    // Unknown or missing extensions fall back to the generic binary type, so a
                    // file named "notes.txt" gets application/octet-stream.
                    return "application/octet-stream";
            }
        }
    }
}
