// XSI profile, device and directory documents (xsd.exe style). Only the members the present code reads and writes.
namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public partial class Profile
    {
        public ProfileDetails details { get; set; }

        public UserAdditionalDetails additionalDetails { get; set; }

        [XmlElement(DataType="token")]
        public string countryCode { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ProfileDetails
    {
        [XmlElement(DataType="token")]
        public string userId { get; set; }

        public string firstName { get; set; }

        public string lastName { get; set; }

        [XmlElement(DataType="token")]
        public string groupId { get; set; }

        public ServiceProvider serviceProvider { get; set; }

        [XmlElement(DataType="token")]
        public string number { get; set; }

        [XmlElement(DataType="token")]
        public string extension { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ServiceProvider
    {
        [XmlAttribute]
        public bool isEnterprise { get; set; }

        [XmlText(DataType="token")]
        public string Value { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class UserAdditionalDetails
    {
        public string emailAddress { get; set; }

        public string department { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Services
    {
        [XmlElement("service")]
        public ServicesService[] service { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    public class ServicesService
    {
        [XmlElement(DataType="token")]
        public string name { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum EndpointType
    {
        Primary,
        [XmlEnum("Shared Call Appearance")] SharedCallAppearance,
        [XmlEnum("Video Add-On")] VideoAddOn,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(TypeName="AccessDevices", AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot("AccessDevices", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class AccessDevices1
    {
        [XmlElement("accessDevice")]
        public AccessDevice[] accessDevice { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class AccessDevice
    {
        [XmlElement(DataType="token")]
        public string deviceName { get; set; }

        [XmlElement(DataType="token")]
        public string deviceLinePort { get; set; }

        [XmlElement(DataType="token")]
        public string deviceType { get; set; }

        public string deviceTypeUrl { get; set; }

        public EndpointType endpointType { get; set; }

        public string version { get; set; }

        public DeviceUserNamePassword deviceUserNamePassword { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class DeviceUserNamePassword
    {
        [XmlElement(DataType="token")]
        public string userName { get; set; }

        [XmlElement(DataType="token")]
        public string password { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ErrorInfo
    {
        public string summary { get; set; }

        public int errorCode { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Portal
    {
        public string oldPassword { get; set; }

        public string newPassword { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class BusyLampField
    {
        public string listURI { get; set; }
    }

    /// <summary>One page of a user directory; the XSI directory documents share these members.</summary>
    public interface IXsiGroup
    {
        UserAdditionalEnterpriseGroupDetails[] Users { get; }

        int totalAvailableRecords { get; }

        int numberOfRecords { get; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Enterprise : IXsiGroup
    {
        public int startIndex { get; set; }

        public int numberOfRecords { get; set; }

        public int totalAvailableRecords { get; set; }

        [XmlArrayItem("directoryDetails", IsNullable=false)]
        public UserAdditionalEnterpriseGroupDetails[] enterpriseDirectory { get; set; }

        UserAdditionalEnterpriseGroupDetails[] IXsiGroup.Users => enterpriseDirectory ?? new UserAdditionalEnterpriseGroupDetails[0];
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Group : IXsiGroup
    {
        public int startIndex { get; set; }

        public int numberOfRecords { get; set; }

        public int totalAvailableRecords { get; set; }

        [XmlArrayItem("directoryDetails", IsNullable=false)]
        public UserAdditionalEnterpriseGroupDetails[] groupDirectory { get; set; }

        UserAdditionalEnterpriseGroupDetails[] IXsiGroup.Users => groupDirectory ?? new UserAdditionalEnterpriseGroupDetails[0];
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class UserAdditionalEnterpriseGroupDetails
    {
        [XmlElement(DataType="token")]
        public string userId { get; set; }

        public string firstName { get; set; }

        public string lastName { get; set; }

        [XmlElement(DataType="token")]
        public string groupId { get; set; }

        [XmlElement(DataType="token")]
        public string number { get; set; }

        [XmlElement(DataType="token")]
        public string extension { get; set; }

        [XmlElement(DataType="token")]
        public string mobile { get; set; }

        public string emailAddress { get; set; }

        public string department { get; set; }

        [XmlElement(DataType="token")]
        public string impId { get; set; }

        [XmlElement(DataType="token")]
        public string yahooId { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class EnterpriseCommon
    {
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class GroupCommon
    {
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Personal
    {
    }
}
