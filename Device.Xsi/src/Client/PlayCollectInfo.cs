namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class PlayCollectInfo
    {
        private string playCollectIdField;

        private PlayCollectType playCollectTypeField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string playCollectId
        {
            get
            {
                return this.playCollectIdField;
            }
            set
            {
                this.playCollectIdField = value;
            }
        }

        public PlayCollectType playCollectType
        {
            get
            {
                return this.playCollectTypeField;
            }
            set
            {
                this.playCollectTypeField = value;
            }
        }
    }
}
