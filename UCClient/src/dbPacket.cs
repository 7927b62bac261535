using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace UCClient
{
    /// <summary>
    /// A tree of named values kept as an XML element: the unit the legacy client, its add-ins and the
    /// UC Server exchange. Values are addressed by backslash-separated paths ("Telephone\Work"),
    /// matched regardless of case and made on set. A missing value reads as the default given, or "".
    /// A packet with no element (a sub-packet asked for without creating it) is not Valid and
    /// reads as empty.
    /// </summary>
    public class dbPacket
    {
        protected XmlElement m_Element;

        public dbPacket() : this("Packet")
        {
        }

        public dbPacket(string sName)
        {
            m_Element = new XmlDocument().CreateElement(sName);
        }

        public dbPacket(string sName, string sValue) : this(sName)
        {
            m_Element.InnerText = sValue ?? "";
        }

        public dbPacket(XmlElement xElement)
        {
            m_Element = xElement;
        }

        public XmlElement Element => m_Element;

        public string Name => m_Element?.LocalName ?? "";

        public string OuterXml => m_Element?.OuterXml ?? "";

        public string InnerText
        {
            get => m_Element?.InnerText ?? "";
            set
            {
                if (m_Element != null)
                    m_Element.InnerText = value ?? "";
            }
        }

        /// <summary>The packet as UTF-8 XML; setting non-empty bytes loads that XML in place.</summary>
        public byte[] Data
        {
            get => Encoding.UTF8.GetBytes(OuterXml);
            set
            {
                if (value == null || value.Length == 0)
                    return;
                var loaded = XmlHelper.StringToElement(Encoding.UTF8.GetString(value));
                m_Element = loaded;
            }
        }

        /// <summary>The name of the value ToString shows (the whole XML when empty).</summary>
        public string ToStringName { get; set; } = "";

        public object this[string sPath]
        {
            get => get_Value(sPath, null);
            set => set_Value(sPath, null, value);
        }

        public object this[string sPath, object oDefault] => get_Value(sPath, oDefault);

        public object get_Value(string sPath) => get_Value(sPath, null);

        public object get_Value(string sPath, object oDefault)
        {
            var e = Find(sPath);
            if (e != null)
                return e.InnerText;
            return oDefault ?? "";
        }

        /// <summary>Sets the value at the path; a packet value replaces the element's content with a copy of its children.</summary>
        public void set_Value(string sPath, object oDefault, object oValue)
        {
            if (m_Element == null)
                return;
            var e = Ensure(sPath);
            if (oValue is dbPacket p)
            {
                e.RemoveAll();
                if (p.m_Element != null)
                    foreach (XmlNode n in p.m_Element.ChildNodes)
                        e.AppendChild(e.OwnerDocument.ImportNode(n, true));
            }
            else
                e.InnerText = Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture) ?? "";
        }

        public void SetValue(string sPath, object oDefault, object oValue) => set_Value(sPath, oDefault, oValue);

        public object Value(string sPath, object oDefault) => get_Value(sPath, oDefault);

        public void Value(string sPath, object oDefault, object oValue) => set_Value(sPath, oDefault, oValue);

        public dbPacketList SubPackets => new dbPacketList(this);

        public dbPacket SubPacket(string sPath, bool bCreate = true) => get_SubPacket(sPath, bCreate);

        /// <summary>The packet at the path; made when missing if bCreate, else an empty (not Valid) packet.</summary>
        public dbPacket get_SubPacket(string sPath, bool bCreate = true)
        {
            var e = Find(sPath);
            if (e == null && bCreate && m_Element != null)
                e = Ensure(sPath);
            return new dbPacket(e);
        }

        public bool HasSubPacket(string sPath) => Find(sPath) != null;

        /// <summary>Adds the packet as the last child. A packet of another document is copied in and then stands for the copy.</summary>
        public void Append(dbPacket xPacket)
        {
            if (m_Element == null || xPacket?.m_Element == null)
                return;
            var node = xPacket.m_Element;
            if (node.OwnerDocument != m_Element.OwnerDocument)
            {
                node = (XmlElement)m_Element.OwnerDocument.ImportNode(node, true);
                xPacket.m_Element.ParentNode?.RemoveChild(xPacket.m_Element);
                xPacket.m_Element = node;
            }
            m_Element.AppendChild(node);
        }

        /// <summary>Adds a child per "name=value" (or bare name) in the comma-separated list.</summary>
        public void AppendValues(string sValues)
        {
            if (m_Element == null || string.IsNullOrEmpty(sValues))
                return;
            foreach (var pair in sValues.Split(','))
            {
                var i = pair.IndexOf('=');
                var name = (i < 0 ? pair : pair.Substring(0, i)).Trim();
                if (name.Length == 0)
                    continue;
                var child = m_Element.OwnerDocument.CreateElement(name);
                child.InnerText = i < 0 ? "" : pair.Substring(i + 1);
                m_Element.AppendChild(child);
            }
        }

        public void Remove(dbPacket xPacket)
        {
            if (xPacket?.m_Element != null && xPacket.m_Element.ParentNode == m_Element)
                m_Element.RemoveChild(xPacket.m_Element);
        }

        public void RemoveFromParent() => m_Element?.ParentNode?.RemoveChild(m_Element);

        /// <summary>A deep copy, renamed when sNewName is not empty.</summary>
        public dbPacket Clone(string sNewName)
        {
            if (m_Element == null)
                return new dbPacket((XmlElement)null);
            var doc = new XmlDocument();
            var copy = (XmlElement)doc.ImportNode(m_Element, true);
            if (!string.IsNullOrEmpty(sNewName) && sNewName != copy.Name)
            {
                var renamed = doc.CreateElement(sNewName);
                foreach (XmlAttribute a in copy.Attributes)
                    renamed.SetAttribute(a.Name, a.Value);
                while (copy.HasChildNodes)
                    renamed.AppendChild(copy.FirstChild);
                copy = renamed;
            }
            return new dbPacket(copy) { ToStringName = ToStringName };
        }

        public bool Valid() => m_Element != null;

        public override string ToString() => ToStringName.Length > 0 ? get_Value(ToStringName, "").ToString() : OuterXml;

        private XmlElement Find(string sPath)
        {
            var e = m_Element;
            foreach (var p in Split(sPath))
            {
                e = e?.ChildNodes.OfType<XmlElement>().FirstOrDefault(c => c.LocalName == p)
                    ?? e?.ChildNodes.OfType<XmlElement>().FirstOrDefault(c => string.Equals(c.LocalName, p, StringComparison.OrdinalIgnoreCase));
                if (e == null)
                    return null;
            }
            return e;
        }

        private XmlElement Ensure(string sPath)
        {
            var e = m_Element;
            foreach (var p in Split(sPath))
            {
                var c = e.ChildNodes.OfType<XmlElement>().FirstOrDefault(x => string.Equals(x.LocalName, p, StringComparison.OrdinalIgnoreCase));
                if (c == null)
                    e.AppendChild(c = e.OwnerDocument.CreateElement(p));
                e = c;
            }
            return e;
        }

        private static string[] Split(string sPath) => (sPath ?? "").Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>The live list of a packet's child packets.</summary>
    public class dbPacketList : IEnumerable<dbPacket>
    {
        private readonly dbPacket m_Parent;

        internal dbPacketList(dbPacket parent)
        {
            m_Parent = parent;
        }

        private List<XmlElement> Items => m_Parent.Element?.ChildNodes.OfType<XmlElement>().ToList() ?? new List<XmlElement>();

        public int Count => Items.Count;

        public dbPacket this[int index] => new dbPacket(Items[index]);

        public void Add(dbPacket xPacket) => m_Parent.Append(xPacket);

        public IEnumerator<dbPacket> GetEnumerator() => Items.Select(e => new dbPacket(e)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The values of a Set or Create: a "Values" packet, optionally from "name=value,..." text.</summary>
    public class dbValues : dbPacket
    {
        public dbValues() : base("Values")
        {
        }

        public dbValues(string sValues) : this()
        {
            AppendValues(sValues);
        }
    }

    /// <summary>The rows a Get, Set or Delete applies to: a "Filter" packet.</summary>
    public class dbFilter : dbPacket
    {
        public dbFilter() : base("Filter")
        {
        }

        public dbFilter(string sField, string sValue) : this()
        {
            set_Value(sField, null, sValue);
        }
    }

    /// <summary>
    /// The answer to a request: a packet with Result (SUCCESS, PENDING or FAILURE), and on failure
    /// ErrorCode (DATAERROR, NODATA, MISSINGPARAMETER, WRONGTYPE, WRONGSTATE, UNDERLYING,
    /// NODESTINATION, or the server's) and Description. The values of a packet given with the
    /// status are the result's values.
    /// </summary>
    public class dbResult : dbPacket
    {
        public dbResult(string sStatus) : base("Packet")
        {
            set_Value("Result", null, sStatus);
        }

        public dbResult(string sStatus, dbPacket xValues) : this(sStatus)
        {
            if (xValues?.Element != null)
                foreach (XmlNode n in xValues.Element.ChildNodes)
                    m_Element.AppendChild(m_Element.OwnerDocument.ImportNode(n, true));
        }

        public dbResult(string sStatus, string sErrorCode) : this(sStatus)
        {
            set_Value("ErrorCode", null, sErrorCode);
        }

        public dbResult(string sStatus, string sErrorCode, string sDescription) : this(sStatus, sErrorCode)
        {
            set_Value("Description", null, sDescription);
        }

        /// <summary>The server's answer packet as it came.</summary>
        public dbResult(XmlElement xResponse) : base(xResponse)
        {
        }

        public string Status => get_Value("Result", "").ToString();

        public bool Success => Status.Equals("SUCCESS", StringComparison.OrdinalIgnoreCase) || Status.Equals("PENDING", StringComparison.OrdinalIgnoreCase);

        public string ErrorCode => get_Value("ErrorCode", "").ToString();

        public string Description => get_Value("Description", "").ToString();

        /// <summary>The status, error code and description for a log line.</summary>
        public string DebugOutput()
        {
            var s = Status;
            if (ErrorCode.Length > 0)
                s += " " + ErrorCode;
            if (Description.Length > 0)
                s += ": " + Description;
            return s;
        }
    }

    public static class XmlHelper
    {
        /// <summary>The root element of the XML text, in a document of its own.</summary>
        public static XmlElement StringToElement(string sXml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(sXml);
            return doc.DocumentElement;
        }
    }
}
