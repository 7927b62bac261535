/*
 * Copies the remainder of a stream into a byte array, reading until the stream reports end of
 * data.
 */
using System.IO;

namespace MyWebWindow.Extensions
{
    public static class StreamExtensions
    {
        public static byte[] ReadFully(this Stream input)
        {
            // The 16 KB buffer only sets the chunk size; the result grows to any length.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                // Read returning 0 marks the end of the stream; reading starts at the stream's
                // current position, and the input is not closed here.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
