using System.Xml.Serialization;

namespace Device.Sip.Client.Extras
{
    /// <summary>
    /// application/dialog-info+xml (RFC 4235): the dialogs of one watched entity.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "urn:ietf:params:xml:ns:dialog-info")]
    [XmlRoot("dialog-info", Namespace = "urn:ietf:params:xml:ns:dialog-info", IsNullable = false)]
    public class dialoginfo
    {
        /// <summary>
        /// A single property: only the first dialog element is kept, and it is null when the
        /// document lists none.
        /// </summary>
        [XmlElement("dialog")]
        public dialoginfoDialog dialog { get; set; }

        /// <summary>
        /// Rises with each notification for the same entity. Comparing it lets a reader drop
        /// documents that arrive out of order.
        /// </summary>
        [XmlAttribute]
        public int version { get; set; }

        [XmlAttribute]
        public string entity { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "urn:ietf:params:xml:ns:dialog-info")]
    public class dialoginfoDialog
    {
        public string state { get; set; }

        public dialoginfoDialogRemote remote { get; set; }

        [XmlArrayItem("identity", IsNullable = false)]
        public nameaddr[] local { get; set; }

        [XmlAttribute]
        public string direction { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "urn:ietf:params:xml:ns:dialog-info")]
    public class dialoginfoDialogRemote
    {
        public nameaddr identity { get; set; }
    }

    [XmlType(Namespace = "urn:ietf:params:xml:ns:dialog-info")]
    public class nameaddr
    {
        [XmlAttribute]
        public string display { get; set; }

        /// <summary>
        /// The URI text of the identity. The optional display name sits in the attribute.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }
}
