using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Device.NetSapiens.Client.DTO.Xml
{
    /// <summary>
    /// XML shape of one call queue of a callqueue list.
    /// </summary>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class xmlCallqueue
    {
        public string queue_name { get; set; }

        public string description { get; set; }
    }
}
