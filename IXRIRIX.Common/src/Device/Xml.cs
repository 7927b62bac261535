using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace IXRIRIX.Common.Misc
{
    /// <summary>
    /// An XML packet of the UcServer protocol. Values are addressed by paths of element names
    /// separated by backslashes ("Call\CallerContact\Tel"); a missing value reads as "".
    /// </summary>
    public class DbPacket : IEnumerable<DbPacket>
    {
        private readonly XElement _element;

        /// <summary>A new packet with the given root name, or the packet of the given XML text.</summary>
        public DbPacket(string nameOrXml)
        {
            _element = nameOrXml.TrimStart().StartsWith("<") ? XElement.Parse(nameOrXml) : new XElement(nameOrXml);
        }

        public DbPacket(XElement element)
        {
            _element = element;
        }

        public XElement Element => _element;
        public string Name => _element.Name.LocalName;
        public string Id => get_Value("Id");
        public string OuterXml => _element.ToString(SaveOptions.DisableFormatting);

        public string this[string path]
        {
            get => get_Value(path);
            set => set_Value(path, value);
        }

        public string get_Value(string path) => Find(path)?.Value ?? "";

        public void set_Value(string path, string value) => Ensure(path).Value = value ?? "";

        public string Value(string path) => get_Value(path);

        public void Value(string path, string value) => set_Value(path, value);

        /// <summary>Sets a value; with replace false an existing value is kept.</summary>
        public void SetValue(string path, string value, bool replace)
        {
            if (replace || Find(path) == null)
                set_Value(path, value);
        }

        /// <summary>The value at the path, or the default when there is no such element.</summary>
        public string GetString(string path, string defaultValue) => Find(path)?.Value ?? defaultValue;

        /// <summary>The packet of the element at the path, made if missing.</summary>
        public DbPacket SubPacket(string path) => new DbPacket(Ensure(path));

        public bool Exists(string path) => Find(path) != null;

        public void SetAttribute(string name, string value) => _element.SetAttributeValue(name, value);

        public string GetAttribute(string name) => _element.Attribute(name)?.Value ?? "";

        /// <summary>Adds an empty child for each of the comma-separated names.</summary>
        public void CreatePackets(string names)
        {
            foreach (var n in names.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                Ensure(n.Trim());
        }

        public DbPacket AddPacket(string name)
        {
            var e = new XElement(name);
            _element.Add(e);
            return new DbPacket(e);
        }

        public IEnumerator<DbPacket> GetEnumerator() => _element.Elements().Select(e => new DbPacket(e)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => OuterXml;

        private XElement Find(string path)
        {
            var e = _element;
            foreach (var p in Split(path))
            {
                // Field names are matched exactly first, then regardless of case (servers differ).
                e = e.Element(p) ?? e.Elements().FirstOrDefault(c => string.Equals(c.Name.LocalName, p, StringComparison.OrdinalIgnoreCase));
                if (e == null)
                    return null;
            }
            return e;
        }

        private XElement Ensure(string path)
        {
            var e = _element;
            foreach (var p in Split(path))
            {
                var c = e.Element(p) ?? e.Elements().FirstOrDefault(x => string.Equals(x.Name.LocalName, p, StringComparison.OrdinalIgnoreCase));
                if (c == null)
                    e.Add(c = new XElement(p));
                e = c;
            }
            return e;
        }

        private static string[] Split(string path) => path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Cuts a stream of text into the XML documents it carries one after another, with no
    /// framing: text is kept until a root element closes. A document that does not parse is
    /// skipped when ignoreSyntaxErrorExceptions is set, else the XmlException is thrown.
    /// </summary>
    public class ContinuousXmlReader
    {
        private readonly bool _ignoreSyntaxErrorExceptions;
        private readonly StringBuilder _buffer = new StringBuilder();

        public ContinuousXmlReader(bool ignoreSyntaxErrorExceptions)
        {
            _ignoreSyntaxErrorExceptions = ignoreSyntaxErrorExceptions;
        }

        public void Reset() => _buffer.Clear();

        public IEnumerable<XmlDocument> Append(string text)
        {
            _buffer.Append(text);
            var docs = new List<XmlDocument>();
            int end;
            while ((end = DocumentEnd(_buffer.ToString())) > 0)
            {
                var xml = _buffer.ToString(0, end);
                _buffer.Remove(0, end);
                var doc = new XmlDocument();
                try
                {
                    doc.LoadXml(xml);
                }
                catch (XmlException) when (_ignoreSyntaxErrorExceptions)
                {
                    continue;
                }
                docs.Add(doc);
            }
            if (_buffer.ToString().Trim().Length == 0)
                _buffer.Clear();
            return docs;
        }

        /// <summary>The length of the first complete document in s (declaration included), or 0.</summary>
        private static int DocumentEnd(string s)
        {
            var depth = 0;
            var i = 0;
            while ((i = s.IndexOf('<', i)) >= 0)
            {
                if (Starts(s, i, "<?"))
                    i = Skip(s, i, "?>");
                else if (Starts(s, i, "<!--"))
                    i = Skip(s, i, "-->");
                else if (Starts(s, i, "<![CDATA["))
                    i = Skip(s, i, "]]>");
                else if (Starts(s, i, "<!"))
                    i = Skip(s, i, ">");
                else
                {
                    var close = TagEnd(s, i);
                    if (close < 0)
                        return 0;
                    if (s[i + 1] == '/')
                        depth--;
                    else if (s[close - 1] != '/')
                        depth++;
                    i = close + 1;
                    if (depth == 0)
                        return i;
                    continue;
                }
                if (i < 0)
                    return 0;
            }
            return 0;
        }

        private static bool Starts(string s, int i, string what) => string.CompareOrdinal(s, i, what, 0, what.Length) == 0;

        private static int Skip(string s, int i, string end)
        {
            var j = s.IndexOf(end, i, StringComparison.Ordinal);
            return j < 0 ? -1 : j + end.Length;
        }

        /// <summary>The index of the '>' that ends the tag at i, skipping quoted attribute values.</summary>
        private static int TagEnd(string s, int i)
        {
            char quote = '\0';
            for (var j = i + 1; j < s.Length; j++)
            {
                var c = s[j];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                    quote = c;
                else if (c == '>')
                    return j;
            }
            return -1;
        }
    }

    /// <summary>The reader the UcServer transport uses: a document that does not parse is an error.</summary>
    public class ContinuousXmlReader2 : ContinuousXmlReader
    {
        public ContinuousXmlReader2() : base(false)
        {
        }
    }

    /// <summary>
    /// Hands each XML document to the handler registered for its root element (the XmlRoot of the
    /// handler's type, or the type name); documents no handler takes go to Fallback as text.
    /// </summary>
    public class XmlDispatcher
    {
        private readonly List<(string Name, string Ns, XmlSerializer Serializer, Func<object, Task> Handler)> _handlers =
            new List<(string, string, XmlSerializer, Func<object, Task>)>();

        public Func<string, Task> Fallback { get; set; }

        public void RegisterHandler<T>(Func<T, Task> handler)
        {
            var root = typeof(T).GetCustomAttribute<XmlRootAttribute>();
            var type = typeof(T).GetCustomAttribute<XmlTypeAttribute>();
            var name = !string.IsNullOrEmpty(root?.ElementName) ? root.ElementName : !string.IsNullOrEmpty(type?.TypeName) ? type.TypeName : typeof(T).Name;
            var ns = root?.Namespace ?? type?.Namespace;
            _handlers.Add((name, ns, new XmlSerializer(typeof(T), new XmlRootAttribute(name) { Namespace = ns }), o => handler((T)o)));
        }

        public Task DispatchDocument(XmlDocument document)
        {
            var root = document.DocumentElement;
            if (root != null)
            {
                var h = _handlers.FirstOrDefault(x => x.Name == root.LocalName && (x.Ns == null || x.Ns == root.NamespaceURI));
                if (h.Handler != null)
                {
                    using (var reader = new XmlNodeReader(root))
                        return h.Handler(h.Serializer.Deserialize(reader));
                }
            }
            return Fallback?.Invoke(document.OuterXml) ?? Task.CompletedTask;
        }
    }
}
