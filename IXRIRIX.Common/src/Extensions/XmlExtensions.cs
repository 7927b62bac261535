using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace IXRIRIX.Common.Extensions
{
    public static class XmlExtensions
    {
        /// <summary>The object as an XML document text (UTF-8 declaration).</summary>
        public static string SerializeToXml(this object o, XmlSerializerNamespaces namespaces = null)
        {
            // Uses the runtime type, so a derived object is written with all of its own members. A
            // null `o` throws NullReferenceException here.
            var serializer = new XmlSerializer(o.GetType());
            using (var ms = new MemoryStream())
            {
                // No byte-order mark, so the returned text has no leading U+FEFF before the
                // declaration.
                using (var writer = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    serializer.Serialize(writer, o, namespaces);
                }
                // This runs only after the writer's using block has ended, because disposing the
                // writer flushes its output into `ms`.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static XmlElement ToXmlElement(this object o, XmlSerializerNamespaces namespaces = null)
        {
            var doc = new XmlDocument();
            // Serializes to text and parses it again. The element belongs to a new XmlDocument, so
            // it must be imported before it can go into another document.
            doc.LoadXml(o.SerializeToXml(namespaces));
            return doc.DocumentElement;
        }

        public static T Deserialize<T>(this XmlNode node) => (T)node.Deserialize(typeof(T));

        public static object Deserialize(this XmlNode node, Type type)
        {
            using (var reader = new XmlNodeReader(node))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        public static T DeserializeFromXml<T>(this string xml) => (T)xml.DeserializeFromXml(typeof(T));

        public static object DeserializeFromXml(this string xml, Type type)
        {
            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        /// <summary>
        /// Returns false both when the text cannot be read and when it deserializes to null.
        /// XmlSerializer reports bad XML as InvalidOperationException; other exceptions, such as a
        /// null `xml`, propagate.
        /// </summary>
        public static bool TryDeserialize<T>(this string xml, out T result)
        {
            try
            {
                result = xml.DeserializeFromXml<T>();
                return result != null;
            }
            catch (InvalidOperationException)
            {
                result = default;
                return false;
            }
        }

        /// <summary>
        /// The runtime-Type counterpart of default(T): zeroed for value types, null otherwise.
        /// </summary>
        public static object GetDefaultValue(this Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}

namespace IXRIRIX.Common.Extensions
{
    using System.Xml.Linq;

    public static class XLinqExtensions
    {
        public static XDocument ToXDocument(this string xml) => XDocument.Parse(xml);

        public static XDocument ToXDocument(this XmlDocument document)
        {
            using (var reader = new XmlNodeReader(document))
            {
                return XDocument.Load(reader);
            }
        }

        /// <summary>The document as text with its declaration.</summary>
        public static string SaveToString(this XDocument document)
        {
            using (var ms = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    document.Save(writer);
                }
                // This runs only after the writer has been disposed, which flushes it into `ms`.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>The attribute's value, or null when absent.</summary>
        public static string GetAttributeValue(this XElement element, XName name) => element?.Attribute(name)?.Value;

        /// <summary>
        /// A null `value` removes the attribute. Returns the same element for chaining.
        /// </summary>
        public static XElement WithAttribute(this XElement element, XName name, object value)
        {
            element.SetAttributeValue(name, value);
            return element;
        }

        public static XElement WithValue(this XElement element, object value)
        {
            // Replaces all child nodes with text. Null becomes empty content rather than removing
            // the element.
            element.Value = value?.ToString() ?? string.Empty;
            return element;
        }
    }
}
