/*
 * Declares the data contracts exchanged with a web service: credential requests, an address book
 * query, and the results that come back. Each result type derives from ResultBase, so a caller can
 * check Code and Msg before reading its payload. The query request derives from AuthenticateData,
 * so the Token returned in AuthenticateResult.Data travels with the search. Only members marked
 * DataMember are serialized, and internal ones are included.
 */
namespace Addins.MaximizerWeb
{
    using System.Runtime.Serialization;

    [DataContract]
    internal class AuthenticateRequest
    {
        [DataMember]
        internal string Database;

        [DataMember]
        internal string UID;

        [DataMember]
        internal string Password;
    }

    /// <summary>
    /// Carries the base class's database, user and password values plus VendorId and AppKey in the
    /// same serialized object.
    /// </summary>
    [DataContract]
    internal class CrmLiveAuthenticateRequest : AuthenticateRequest
    {
        [DataMember]
        internal string VendorId;

        [DataMember]
        internal string AppKey;
    }

    [DataContract]
    internal class AbEntryRecord
    {
        [DataMember]
        internal string CompanyName;

        [DataMember]
        internal string Department;

        [DataMember]
        internal string Division;

        [DataMember]
        internal string[] Emails;

        [DataMember]
        internal string FullName;

        [DataMember]
        internal string Key;

        [DataMember]
        internal string[] Phones;

        [DataMember]
        internal string Position;

        [DataMember]
        internal string Type;

        [DataMember(IsRequired = false)]
        internal string WebSite;
    }

    [DataContract]
    internal class AbEntryResult : ResultBase
    {
        /// <summary>
        /// A response may omit this member, which leaves AbEntry null, so a reader checks it before
        /// reaching Data.
        /// </summary>
        [DataMember(IsRequired = false)]
        internal AbEntryData AbEntry;
    }

    [DataContract]
    internal class AbEntryData
    {
        [DataMember]
        internal AbEntryRecord[] Data;
    }

    /// <summary>
    /// Inherits Token, so one object holds both the session token and the address book query.
    /// </summary>
    [DataContract]
    internal class AbEntryRead : AuthenticateData
    {
        [DataMember]
        internal AbEntryQuery AbEntry;
    }

    [DataContract]
    internal class AbEntryQuery
    {
        [DataMember]
        internal AbEntryScope Scope;

        [DataMember]
        internal QueryCriteria Criteria;
    }

    [DataContract]
    internal class AbEntryScope
    {
        [DataMember]
        internal AbEntryFields Fields;
    }

    /// <summary>
    /// Each member is left out of the serialized output while it is zero, so only members set to a
    /// nonzero value appear in the request. For example, setting just Key and FullName to 1 sends
    /// those two and nothing else.
    /// </summary>
    [DataContract]
    internal class AbEntryFields
    {
        [DataMember(EmitDefaultValue = false)]
        internal int Key;

        [DataMember(EmitDefaultValue = false)]
        internal int Type;

        [DataMember(EmitDefaultValue = false)]
        internal int FullName;

        [DataMember(EmitDefaultValue = false)]
        internal int CompanyName;

        [DataMember(EmitDefaultValue = false)]
        internal int Phones;

        [DataMember(EmitDefaultValue = false)]
        internal int Emails;

        [DataMember(EmitDefaultValue = false)]
        internal int Department;

        [DataMember(EmitDefaultValue = false)]
        internal int Division;

        [DataMember(EmitDefaultValue = false)]
        internal int Address;

        [DataMember(EmitDefaultValue = false)]
        internal int Position;

        [DataMember(EmitDefaultValue = false)]
        internal int Addresses;

        [DataMember(EmitDefaultValue = false)]
        internal int WebSite;
    }

    [DataContract]
    internal class QueryCriteria
    {
        [DataMember]
        internal string SearchString;
    }

    [DataContract]
    internal class ResultBase
    {
        [DataMember]
        internal int Code;

        /// <summary>
        /// Stays null when a response has no Msg member, rather than becoming an empty list.
        /// </summary>
        [DataMember(IsRequired = false)]
        internal System.Collections.Generic.List<string> Msg;
    }

    [DataContract]
    internal class AuthenticateResult : ResultBase
    {
        [DataMember]
        internal AuthenticateData Data;
    }

    [DataContract]
    internal class AuthenticateData
    {
        [DataMember]
        internal string Token;
    }

    [DataContract]
    internal class GetSystemInfoResult : ResultBase
    {
        [DataMember]
        internal GetSystemInfoData Data;
    }

    [DataContract]
    internal class GetSystemInfoData
    {
        [DataMember]
        internal int VersionMajor;

        [DataMember]
        internal int VersionMinor;
    }
}
