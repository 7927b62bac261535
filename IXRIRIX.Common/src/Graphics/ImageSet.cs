using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using IXRIRIX.Common.Graphics.Primitives;

namespace IXRIRIX.Common.Graphics
{
    /// <summary>
    /// One picture in several sizes: the embedded images of an assembly whose resource file name
    /// starts with the set's name ("BrowserChrome16.png", "BrowserChrome32.png" ...).
    /// </summary>
    public class ImageSet : IEnumerable<KeyValuePair<UcSizeF, RawImage>>
    {
        private static readonly string[] Extensions = { ".png", ".ico", ".bmp", ".gif", ".jpg", ".jpeg" };
        private readonly List<KeyValuePair<UcSizeF, RawImage>> _images;

        public ImageSet(IEnumerable<KeyValuePair<UcSizeF, RawImage>> images)
        {
            // Sorted by area, smallest first. GetClosest depends on this to find the smallest
            // fitting image and to treat the last one as the biggest. Equal areas keep their input
            // order.
            _images = images.OrderBy(i => i.Key.Width * i.Key.Height).ToList();
        }

        public static ImageSet FromResources(Assembly assembly, string name)
        {
            var images = new List<KeyValuePair<UcSizeF, RawImage>>();
            foreach (var res in assembly.GetManifestResourceNames())
            {
                var ext = Extensions.FirstOrDefault(e => res.EndsWith(e, StringComparison.OrdinalIgnoreCase));
                if (ext == null) continue;
                // Resource names are dot-qualified: "App.Resources.BrowserChrome16.png" gives stem
                // "App.Resources.BrowserChrome16" and file "BrowserChrome16".
                var stem = res.Substring(0, res.Length - ext.Length);
                var file = stem.Substring(stem.LastIndexOf('.') + 1);
                // A case-insensitive prefix test, so "Browser" also picks up "BrowserChrome16".
                if (!file.StartsWith(name, StringComparison.OrdinalIgnoreCase)) continue;
                using (var s = assembly.GetManifestResourceStream(res))
                using (var ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    var bytes = ms.ToArray();
                    // Decoded only to read the pixel size. RawImage keeps the undecoded bytes.
                    using (var img = Image.FromStream(new MemoryStream(bytes)))
                    {
                        images.Add(new KeyValuePair<UcSizeF, RawImage>(new UcSizeF(img.Width, img.Height), new RawImage(bytes)));
                    }
                }
            }
            return new ImageSet(images);
        }

        /// <summary>
        /// If this method were inlined, GetCallingAssembly would see the caller's caller and load
        /// the wrong assembly's resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSet FromResourcesOfCallingAssembly(string name) => FromResources(Assembly.GetCallingAssembly(), name);

        /// <summary>
        /// The smallest image at least as big as <paramref name="size"/>, else the biggest; null
        /// for an empty set. <paramref name="needsResizing"/> tells whether its size differs.
        /// </summary>
        public RawImage GetClosest(UcSizeF size, out bool needsResizing)
        {
            // Assigned before the early return because an out parameter must always be set.
            needsResizing = false;
            if (_images.Count == 0) return null;
            // Yields default(KeyValuePair) when nothing fits; its null Value is the not-found
            // signal.
            var pick = _images.FirstOrDefault(i => i.Key.Width >= size.Width && i.Key.Height >= size.Height);
            if (pick.Value == null) pick = _images[_images.Count - 1];
            // Exact comparison. With sizes 16 and 32, asking for 20 returns 32 with true, asking
            // for 64 returns 32 with true, and asking for 32 returns 32 with false.
            needsResizing = !pick.Key.Equals(size);
            return pick.Value;
        }

        public RawImage GetClosest(UcSize size, out bool needsResizing) => GetClosest(new UcSizeF(size.Width, size.Height), out needsResizing);

        /// <summary>As <see cref="GetClosest(UcSizeF, out bool)"/> for a square of <paramref name="size"/>.</summary>
        public RawImage GetClosest(int size, out bool needsResizing) => GetClosest(new UcSizeF(size, size), out needsResizing);

        public IEnumerator<KeyValuePair<UcSizeF, RawImage>> GetEnumerator() => _images.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class GraphicsExtensions
    {
        /// <summary>A square size.</summary>
        public static UcSize UcSize(this int size) => new UcSize(size, size);
    }
}
