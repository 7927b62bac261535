/*
 * Holds received bytes for handlers, with a settable Encoding, UTF-8 by default, for decoding
 * them.
 */
using System.Text;

namespace Device.Xsi.Client.EventArgs
{
    public class CtiDataEventArgs
    {
        public byte[] Buffer { get; }

        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public CtiDataEventArgs(byte[] buffer)
        {
            Buffer = buffer;
        }
    }
}
