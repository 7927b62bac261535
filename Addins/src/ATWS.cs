namespace Addins.AutotaskAPI {
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// The Autotask web service (ATWS v1.5, doc/literal, http://autotask.net/ATWS/v1_5/): only the
    /// zone lookup and the version call the Autotask page's test makes.
    /// </summary>
    [WebServiceBinding(Name = "ATWSSoap", Namespace = "http://autotask.net/ATWS/v1_5/")]
    [DesignerCategory("code")]
    public partial class ATWS : SoapHttpClientProtocol {

        public ATWS() {
            // The endpoint comes from application settings; callers may replace Url before
            // calling.
            this.Url = Addins.Properties.Settings.Default.AutotaskUrl;
        }

        [SoapDocumentMethod("http://autotask.net/ATWS/v1_5/getZoneInfo", RequestNamespace = "http://autotask.net/ATWS/v1_5/", ResponseNamespace = "http://autotask.net/ATWS/v1_5/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ATWSZoneInfo getZoneInfo(string UserName) {
            // Invoke returns the wrapped response's parts; the first is the return value.
            return (ATWSZoneInfo)this.Invoke("getZoneInfo", new object[] { UserName })[0];
        }

        [SoapDocumentMethod("http://autotask.net/ATWS/v1_5/GetWsdlVersion", RequestNamespace = "http://autotask.net/ATWS/v1_5/", ResponseNamespace = "http://autotask.net/ATWS/v1_5/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetWsdlVersion() {
            return (string)this.Invoke("GetWsdlVersion", new object[0])[0];
        }
    }

    [XmlType(Namespace = "http://autotask.net/ATWS/v1_5/")]
    public partial class ATWSZoneInfo {
        /// <summary>
        /// XmlSerializer maps these public fields by name, so renaming one changes the element it
        /// reads.
        /// </summary>
        public string URL;
        public int ErrorCode;
        public string DataBaseType;
        public int CI;
    }
}
