using System;
using IXRIRIX.Common.Extensions;

namespace IXRIRIX.Common.Graphics
{
    /// <summary>
    /// An encoded image (PNG, JPEG, GIF, BMP or ICO bytes).
    /// </summary>
    public class RawImage
    {
        private readonly string _mimeType;

        public RawImage(byte[] buffer)
        {
            Buffer = buffer ?? new byte[0];
        }

        public RawImage(byte[] buffer, string mimeType) : this(buffer)
        {
            _mimeType = mimeType;
        }

        public byte[] Buffer { get; }

        /// <summary>The type given, else the one of the bytes' signature.</summary>
        public string MimeType
        {
            get
            {
                if (_mimeType != null) return _mimeType;
                var b = Buffer;
                if (b.Length >= 4 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') return "image/png";
                if (b.Length >= 3 && b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF) return "image/jpeg";
                if (b.Length >= 3 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F') return "image/gif";
                if (b.Length >= 2 && b[0] == 'B' && b[1] == 'M') return "image/bmp";
                if (b.Length >= 4 && b[0] == 0 && b[1] == 0 && b[2] == 1 && b[3] == 0) return "image/x-icon";
                return "application/octet-stream";
            }
        }

        /// <summary>The image of a branding key (an empty image when the key is absent).</summary>
        public static RawImage FromBranding(string key) => new RawImage(Branding.Branding.Current.GetByteArray(key));
    }
}
