namespace Addins.wsSalesForce {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The Salesforce partner SOAP API (v26.0, doc/literal, urn:partner.soap.sforce.com): only the
    /// operations and members the Salesforce add-in and its page use.
    /// </summary>
    [WebServiceBinding(Name = "SoapBinding", Namespace = "urn:partner.soap.sforce.com")]
    [DesignerCategory("code")]
    public partial class SforceService : SoapHttpClientProtocol {

        /// <summary>
        /// Sent only with login. A null value leaves the header out of the request.
        /// </summary>
        public LoginScopeHeader LoginScopeHeaderValue;

        /// <summary>
        /// Sent with every operation except login. It must hold the sessionId from the LoginResult.
        /// </summary>
        public SessionHeader SessionHeaderValue;

        public SforceService() {
            // Only login belongs at this address. The other operations go to the serverUrl that
            // login returns, together with its sessionId.
            this.Url = Addins.Properties.Settings.Default.SalesforceLoginUrl;
        }

        [SoapHeader("LoginScopeHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public LoginResult login(string username, string password) {
            // Invoke returns the out values in order. Index 0 is the single return value.
            return (LoginResult)this.Invoke("login", new object[] { username, password })[0];
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void logout() {
            this.Invoke("logout", new object[0]);
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public QueryResult query(string queryString) {
            // Returns the first batch only. While done is false, its queryLocator goes to
            // queryMore for the next batch.
            return (QueryResult)this.Invoke("query", new object[] { queryString })[0];
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public QueryResult queryMore(string queryLocator) {
            return (QueryResult)this.Invoke("queryMore", new object[] { queryLocator })[0];
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public SearchResult search(string searchString) {
            // Takes a SOSL search string. The hits come back wrapped, one sObject per
            // SearchRecord.
            return (SearchResult)this.Invoke("search", new object[] { searchString })[0];
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public sObject[] retrieve(string fieldList, string sObjectType, [XmlElement("ids")] string[] ids) {
            // XmlElement sends ids as repeated ids elements rather than one wrapped array.
            // fieldList is one comma-separated string.
            return (sObject[])this.Invoke("retrieve", new object[] { fieldList, sObjectType, ids })[0];
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public DescribeSObjectResult[] describeSObjects([XmlElement("sObjectType")] string[] sObjectType) {
            // Each type name is sent as its own sObjectType element. One result comes back per
            // name.
            return (DescribeSObjectResult[])this.Invoke("describeSObjects", new object[] { sObjectType })[0];
        }
    }

    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    [XmlRoot(Namespace = "urn:partner.soap.sforce.com", IsNullable = false)]
    public partial class LoginScopeHeader : SoapHeader {
        public string organizationId;
        public string portalId;
    }

    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    [XmlRoot(Namespace = "urn:partner.soap.sforce.com", IsNullable = false)]
    public partial class SessionHeader : SoapHeader {
        public string sessionId;
    }

    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class LoginResult {
        public string metadataServerUrl;
        public bool passwordExpired;
        public bool sandbox;
        public string serverUrl;
        public string sessionId;
        public string userId;
    }

    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class QueryResult {
        public bool done;
        [XmlElement(IsNullable = true)]
        public string queryLocator;
        [XmlElement("records", IsNullable = true)]
        public sObject[] records;
        /// <summary>
        /// The total match count of the query. It can exceed records.Length when the rows span
        /// several batches.
        /// </summary>
        public int size;
    }

    [XmlType(Namespace = "urn:sobject.partner.soap.sforce.com")]
    public partial class sObject {
        public string type;
        [XmlElement(IsNullable = true)]
        public string Id;
        [XmlAnyElement]
        public XmlElement[] Any;
    }

    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class SearchResult {
        [XmlElement("searchRecords")]
        public SearchRecord[] searchRecords;
        public string sforceReserved;
    }

    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class SearchRecord {
        public sObject record;
    }

    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class DescribeSObjectResult {
        [XmlElement("fields", IsNullable = true)]
        public Field[] fields;
        public string name;
        public bool queryable;
        public bool retrieveable;
        public bool searchable;
        [XmlElement(IsNullable = true)]
        public string urlDetail;
        [XmlElement(IsNullable = true)]
        public string urlNew;
    }

    [XmlType(Namespace = "urn:partner.soap.sforce.com")]
    public partial class Field {
        public bool filterable;
        public string name;
    }
}
