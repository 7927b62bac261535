/*
 * Serves as an XML root whose element is named "xml" with no namespace. It holds one subscriber
 * element, exposed through a property backed by a private field.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Device.NetSapiens.Client.DTO
{
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute("xml", Namespace = "", IsNullable = false)]
    public class SubscriberDto
    {

        private xmlSubscriber subscriberField;

        public xmlSubscriber subscriber
        {
            get
            {
                return this.subscriberField;
            }
            set
            {
                this.subscriberField = value;
            }
        }
    }
}
