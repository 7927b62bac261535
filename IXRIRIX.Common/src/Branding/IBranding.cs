using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using IXRIRIX.Common.IO;

namespace IXRIRIX.Common.Branding
{
    /// <summary>
    /// A source of branding values (strings, or byte arrays for images) by key.
    /// </summary>
    public interface IBranding
    {
        bool Has(string name);

        string Checksum { get; }

        void Load();

        bool TryGet(string name, out object value);
    }

    /// <summary>
    /// Branding read from a binary .resources file. A missing file gives an empty branding.
    /// </summary>
    public class ResourceBranding : IBranding
    {
        private readonly FileName _file;
        private Dictionary<string, object> _values;

        public ResourceBranding(FileName file)
        {
            _file = file;
        }

        public string Checksum { get; private set; } = string.Empty;

        public void Load()
        {
            // Keys are case-sensitive.
            var values = new Dictionary<string, object>(StringComparer.Ordinal);
            var checksum = string.Empty;
            // A missing file leaves the branding empty with an empty checksum.
            if (File.Exists(_file.FullPath))
            {
                // The file is read once, so the checksum always describes exactly the bytes that
                // were parsed.
                var bytes = File.ReadAllBytes(_file.FullPath);
                using (var sha = SHA1.Create())
                {
                    // An upper-case hex SHA-1 of 40 characters.
                    checksum = BitConverter.ToString(sha.ComputeHash(bytes)).Replace("-", "");
                }
                using (var reader = new ResourceReader(new MemoryStream(bytes)))
                {
                    var e = reader.GetEnumerator();
                    while (e.MoveNext())
                    {
                        // A repeated key keeps its last value.
                        values[(string)e.Key] = e.Value;
                    }
                }
            }
            // Values and checksum are swapped in only after a full read, so a failing read keeps
            // the previous state.
            _values = values;
            Checksum = checksum;
        }

        private Dictionary<string, object> Values
        {
            get
            {
                // Has and TryGet load on first use when Load hasn't been called.
                if (_values == null)
                {
                    Load();
                }
                return _values;
            }
        }

        public bool Has(string name) => name != null && Values.ContainsKey(name);

        public bool TryGet(string name, out object value)
        {
            value = null;
            return name != null && Values.TryGetValue(name, out value);
        }
    }

    /// <summary>
    /// Branding from an application.info file: an XML document whose root holds one element per
    /// key (&lt;ProductCodeString&gt;ABC&lt;/ProductCodeString&gt;), or lines of "Key=Value".
    /// </summary>
    public class ApplicationInfoBranding : IBranding
    {
        private readonly Dictionary<string, object> _values;

        private ApplicationInfoBranding(Dictionary<string, object> values, string checksum)
        {
            _values = values;
            Checksum = checksum;
        }

        public static ApplicationInfoBranding LoadFromString(string text)
        {
            var values = new Dictionary<string, object>(StringComparer.Ordinal);
            text = text ?? string.Empty;
            // The text is treated as XML only when its first non-blank character is '<'.
            if (text.TrimStart().StartsWith("<"))
            {
                foreach (var el in XDocument.Parse(text).Root?.Elements() ?? Enumerable.Empty<XElement>())
                {
                    // Only direct children of the root count. Value is all descendant text joined
                    // together.
                    values[el.Name.LocalName] = el.Value;
                }
            }
            else
            {
                foreach (var line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var i = line.IndexOf('=');
                    // Lines starting with '#' and lines without a key before '=' are skipped. A
                    // repeated key keeps its last value.
                    if (i > 0 && !line.TrimStart().StartsWith("#"))
                    {
                        values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                    }
                }
            }

            using (var sha = SHA1.Create())
            {
                // The hash covers the whole text as UTF-8. Null text is hashed as an empty string.
                var checksum = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
                return new ApplicationInfoBranding(values, checksum);
            }
        }

        public string Checksum { get; }

        /// <summary>
        /// Nothing to do: values are parsed when the instance is created.
        /// </summary>
        public void Load()
        {
        }

        public bool Has(string name) => name != null && _values.ContainsKey(name);

        public bool TryGet(string name, out object value)
        {
            value = null;
            return name != null && _values.TryGetValue(name, out value);
        }
    }

    /// <summary>
    /// Several brandings seen as one: a key is answered by the first branding of the list that has
    /// it (the Windows resources before the common ones, which come before application.info).
    /// </summary>
    public class BrandingHub : IBranding
    {
        private readonly IBranding[] _brandings;

        public BrandingHub(IEnumerable<IBranding> brandings)
        {
            // A null list gives an empty hub, and null members are dropped.
            _brandings = (brandings ?? Enumerable.Empty<IBranding>()).Where(b => b != null).ToArray();
        }

        public IReadOnlyList<IBranding> Brandings => _brandings;

        /// <summary>
        /// The concatenation of the members' checksums, so it changes when any one of them changes.
        /// </summary>
        public string Checksum => string.Join("", _brandings.Select(b => b.Checksum));

        public void Load()
        {
            foreach (var b in _brandings)
            {
                b.Load();
            }
        }

        public bool Has(string name) => _brandings.Any(b => b.Has(name));

        public bool TryGet(string name, out object value)
        {
            foreach (var b in _brandings)
            {
                // The first member that has the key answers, even with a null value.
                // LazyBrandingValue then uses its default without looking at later members.
                if (b.TryGet(name, out value))
                {
                    return true;
                }
            }
            value = null;
            return false;
        }
    }
}
