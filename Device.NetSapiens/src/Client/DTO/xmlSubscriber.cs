using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Device.NetSapiens.Client.DTO
{
    /// <summary>
    /// XML shape of the subscriber element inside the "xml" root of a subscriber read.
    /// </summary>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class xmlSubscriber
    {
    }
}
