namespace Addins.ixvirioApi {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void UpdateMemberCompletedEventHandler(object sender, UpdateMemberCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetMemberCompletedEventHandler(object sender, GetMemberCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetMemberStatusCompletedEventHandler(object sender, GetMemberStatusCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void LockRecordsCompletedEventHandler(object sender, LockRecordsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void UnLockRecordsCompletedEventHandler(object sender, UnLockRecordsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetOrgAttributesCompletedEventHandler(object sender, GetOrgAttributesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetRHAMembersCompletedEventHandler(object sender, GetRHAMembersCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetMemberLoginCompletedEventHandler(object sender, GetMemberLoginCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetSecureUserLoginCompletedEventHandler(object sender, GetSecureUserLoginCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetMemberCommsLogsCompletedEventHandler(object sender, GetMemberCommsLogsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetMemberDetailsCompletedEventHandler(object sender, GetMemberDetailsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void GetMemberChangesCompletedEventHandler(object sender, GetMemberChangesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void ResetSecurePasswordCompletedEventHandler(object sender, ResetSecurePasswordCompletedEventArgs e);
}

namespace Addins.wsNetSuite {
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CustomRecordTypeAccessType {
        
        /// <remarks/>
        _noPermissionRequired,
        
        /// <remarks/>
        _requireCustomRecordEntriesPermission,
        
        /// <remarks/>
        _usePermissionList,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CustomRecordTypePermissionsPermittedLevel {
        
        /// <remarks/>
        _create,
        
        /// <remarks/>
        _edit,
        
        /// <remarks/>
        _full,
        
        /// <remarks/>
        _none,
        
        /// <remarks/>
        _view,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.customization_2012_2.setup.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CustomRecordTypePermissionsRestriction {
        
        /// <remarks/>
        _editingOnly,
        
        /// <remarks/>
        _viewingAndEditing,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum ConsolidatedRate {
        
        /// <remarks/>
        _average,
        
        /// <remarks/>
        _current,
        
        /// <remarks/>
        _historical,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.common_2012_2.platform.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CurrencySymbolPlacement {
        
        /// <remarks/>
        _afterNumber,
        
        /// <remarks/>
        _beforeNumber,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CurrencyCurrencyPrecision {
        
        /// <remarks/>
        _one,
        
        /// <remarks/>
        _two,
        
        /// <remarks/>
        _zero,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CurrencyFxRateUpdateTimezone {
        
        /// <remarks/>
        _americaNewYork,
        
        /// <remarks/>
        _asiaMagadan,
        
        /// <remarks/>
        _asiaTokyo,
        
        /// <remarks/>
        _europeParis,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum AsyncStatusType {
        
        /// <remarks/>
        failed,
        
        /// <remarks/>
        finishedWithErrors,
        
        /// <remarks/>
        pending,
        
        /// <remarks/>
        processing,
        
        /// <remarks/>
        finished,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.common_2012_2.platform.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum AvsMatchCode {
        
        /// <remarks/>
        _n,
        
        /// <remarks/>
        _x,
        
        /// <remarks/>
        _y,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.scheduling_2012_2.activities.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventAccessLevel {
        
        /// <remarks/>
        _private,
        
        /// <remarks/>
        _public,
        
        /// <remarks/>
        _showAsBusy,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.scheduling_2012_2.activities.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventStatus {
        
        /// <remarks/>
        _canceled,
        
        /// <remarks/>
        _completed,
        
        /// <remarks/>
        _confirmed,
        
        /// <remarks/>
        _tentative,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.scheduling_2012_2.activities.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventAttendeeAttendance {
        
        /// <remarks/>
        _optional,
        
        /// <remarks/>
        _required,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventAttendeeResponse {
        
        /// <remarks/>
        _accepted,
        
        /// <remarks/>
        _declined,
        
        /// <remarks/>
        _noResponse,
        
        /// <remarks/>
        _tentative,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.scheduling_2012_2.activities.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventDow {
        
        /// <remarks/>
        _sunday,
        
        /// <remarks/>
        _monday,
        
        /// <remarks/>
        _tuesday,
        
        /// <remarks/>
        _wednesday,
        
        /// <remarks/>
        _thursday,
        
        /// <remarks/>
        _friday,
        
        /// <remarks/>
        _saturday,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.scheduling_2012_2.activities.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventDowim {
        
        /// <remarks/>
        _first,
        
        /// <remarks/>
        _second,
        
        /// <remarks/>
        _third,
        
        /// <remarks/>
        _fourth,
        
        /// <remarks/>
        _last,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.scheduling_2012_2.activities.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventFrequency {
        
        /// <remarks/>
        _none,
        
        /// <remarks/>
        _day,
        
        /// <remarks/>
        _week,
        
        /// <remarks/>
        _month,
        
        /// <remarks/>
        _year,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.scheduling_2012_2.activities.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventReminderMinutes {
        
        /// <remarks/>
        _none,
        
        /// <remarks/>
        _0minutes,
        
        /// <remarks/>
        _10minutes,
        
        /// <remarks/>
        _12hours,
        
        /// <remarks/>
        _15minutes,
        
        /// <remarks/>
        _1day,
        
        /// <remarks/>
        _1hour,
        
        /// <remarks/>
        _1week,
        
        /// <remarks/>
        _2days,
        
        /// <remarks/>
        _2hours,
        
        /// <remarks/>
        _30minutes,
        
        /// <remarks/>
        _3days,
        
        /// <remarks/>
        _3hours,
        
        /// <remarks/>
        _4hours,
        
        /// <remarks/>
        _5hours,
        
        /// <remarks/>
        _5minutes,
        
        /// <remarks/>
        _8hours,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.scheduling_2012_2.activities.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CalendarEventReminderType {
        
        /// <remarks/>
        _none,
        
        /// <remarks/>
        _eMail,
        
        /// <remarks/>
        _popupWindow,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CustomerCreditHoldOverride {
        
        /// <remarks/>
        _auto,
        
        /// <remarks/>
        _on,
        
        /// <remarks/>
        _off,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.relationships_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CustomerNegativeNumberFormat {
        
        /// <remarks/>
        _bracketSurrounded,
        
        /// <remarks/>
        _minusSigned,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CostCategoryItemCostType {
        
        /// <remarks/>
        _landed,
        
        /// <remarks/>
        _material,
        
        /// <remarks/>
        _service,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.marketing_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CampaignCampaignDirectMailStatus {
        
        /// <remarks/>
        _completed,
        
        /// <remarks/>
        _execute,
        
        /// <remarks/>
        _inProgress,
        
        /// <remarks/>
        _notStarted,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.marketing_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CampaignCampaignEmailStatus {
        
        /// <remarks/>
        _execute,
        
        /// <remarks/>
        _inProgress,
        
        /// <remarks/>
        _notStarted,
        
        /// <remarks/>
        _sent,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.marketing_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CampaignCampaignEventStatus {
        
        /// <remarks/>
        _completed,
        
        /// <remarks/>
        _execute,
        
        /// <remarks/>
        _inProgress,
        
        /// <remarks/>
        _notStarted,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.marketing_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CampaignChannelEventType {
        
        /// <remarks/>
        _directMail,
        
        /// <remarks/>
        _email,
        
        /// <remarks/>
        _integration,
        
        /// <remarks/>
        _other,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.marketing_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum CampaignResponseResponse {
        
        /// <remarks/>
        _bounced,
        
        /// <remarks/>
        _clickedThru,
        
        /// <remarks/>
        _purchased,
        
        /// <remarks/>
        _received,
        
        /// <remarks/>
        _responded,
        
        /// <remarks/>
        _sent,
        
        /// <remarks/>
        _subscribed,
        
        /// <remarks/>
        _unsubscribed,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.accounting_2012_2.lists.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum AssemblyItemEffectiveBomControl {
        
        /// <remarks/>
        _effectiveDate,
        
        /// <remarks/>
        _revisionControl,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.financial_2012_2.transactions.webservices.netsuite.com")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum BudgetBudgetType {
        
        /// <remarks/>
        _global,
        
        /// <remarks/>
        _local,
    }
}
