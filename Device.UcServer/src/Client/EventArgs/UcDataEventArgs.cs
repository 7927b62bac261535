/*
 * Event arguments carrying a raw byte buffer plus a fixed UTF-8 encoding for decoding it.
 */
using System;
using System.Text;

namespace Device.UcServer.Client.EventArgs
{
    /// <summary>
    /// 数据传递
    /// </summary>
    public class UcDataEventArgs : System.EventArgs
    {
        /// <summary>
        /// 编码，默认UTF-8
        /// </summary>
        public Encoding Encoding { get; } = Encoding.UTF8;

        public UcDataEventArgs(byte[] buffer)
        {
            // Stores the caller's array itself, not a copy.
            Buffer = buffer;
        }

        public byte[] Buffer { get; }
    }
}
