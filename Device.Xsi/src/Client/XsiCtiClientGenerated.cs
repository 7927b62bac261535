namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallCenterAgentOnCallAlertInfoAlertEvent {
        
        /// <remarks/>
        OnCallTime,
        
        /// <remarks/>
        IdleTime,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallState {
        
        /// <remarks/>
        Alerting,
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        Held,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Remote Held")]
        RemoteHeld,
        
        /// <remarks/>
        Detached,
        
        /// <remarks/>
        Released,
        
        /// <remarks/>
        Idle,
        
        /// <remarks/>
        Null,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallRecordingMode {
        
        /// <remarks/>
        always,
        
        /// <remarks/>
        never,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("on-demand")]
        ondemand,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("always-pause-resume")]
        alwayspauseresume,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("on-demand-user-start")]
        ondemanduserstart,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallForwardingSelectiveNumberSelection {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Forward To Default Number")]
        ForwardToDefaultNumber,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Forward To Specified Number")]
        ForwardToSpecifiedNumber,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Do not forward")]
        Donotforward,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallCenterManualNightServiceAnnouncementMode {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Normal Announcement")]
        NormalAnnouncement,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Manual Announcement")]
        ManualAnnouncement,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallCenterScheduledServiceAction {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Busy,
        
        /// <remarks/>
        Transfer,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum BroadWorksMobilityPhoneToRingSelection {
        
        /// <remarks/>
        Fixed,
        
        /// <remarks/>
        Mobile,
        
        /// <remarks/>
        Both,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum AlternateNumbersRingPatternEnum {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Long-Long")]
        LongLong,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Short-Short-Long")]
        ShortShortLong,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Short-Long-Short")]
        ShortLongShort,
        
        /// <remarks/>
        Normal,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallCategory {
        
        /// <remarks/>
        Local,
        
        /// <remarks/>
        National,
        
        /// <remarks/>
        Interlata,
        
        /// <remarks/>
        Intralata,
        
        /// <remarks/>
        International,
        
        /// <remarks/>
        Private,
        
        /// <remarks/>
        Emergency,
        
        /// <remarks/>
        Other,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum BasicCallType {
        
        /// <remarks/>
        Group,
        
        /// <remarks/>
        Enterprise,
        
        /// <remarks/>
        Network,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Network URL")]
        NetworkURL,
        
        /// <remarks/>
        Repair,
        
        /// <remarks/>
        Emergency,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum BusyPattern {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        FastBusy,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallMeNowAnswerConfirmation {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Any Key")]
        AnyKey,
        
        /// <remarks/>
        Passcode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CPDResult {
        
        /// <remarks/>
        SIT,
        
        /// <remarks/>
        Fax,
        
        /// <remarks/>
        VoiceMessaging,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ACDCallDispositionCodeLevel {
        
        /// <remarks/>
        Enterprise,
        
        /// <remarks/>
        Group,
        
        /// <remarks/>
        Queue,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ApplicationControllerState {
        
        /// <remarks/>
        ready,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("not ready")]
        notready,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum AgentState {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Sign-In")]
        SignIn,
        
        /// <remarks/>
        Available,
        
        /// <remarks/>
        Unavailable,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wrap-Up")]
        WrapUp,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Sign-Out")]
        SignOut,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum AgentEscalation {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        Emergency,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum AgentACDAutomaticState {
        
        /// <remarks/>
        Available,
        
        /// <remarks/>
        Unavailable,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Wrap-Up")]
        WrapUp,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ACDExternalReportingMode {
        
        /// <remarks/>
        Enhanced,
        
        /// <remarks/>
        Off,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ACDType {
        
        /// <remarks/>
        Basic,
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        Premium,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ACDPriorityType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0-Highest")]
        Item0Highest,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1-High")]
        Item1High,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2-Medium")]
        Item2Medium,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3-Low")]
        Item3Low,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ACDRouting {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Priority Based")]
        PriorityBased,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Skill Based")]
        SkillBased,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum AttendantConsoleDisplayFieldEnum {
        
        /// <remarks/>
        Action,
        
        /// <remarks/>
        Department,
        
        /// <remarks/>
        Email,
        
        /// <remarks/>
        Extension,
        
        /// <remarks/>
        Mobile,
        
        /// <remarks/>
        Name,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Phone Number")]
        PhoneNumber,
        
        /// <remarks/>
        Pager,
        
        /// <remarks/>
        Status,
        
        /// <remarks/>
        Title,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum AccessDeviceLevel {
        
        /// <remarks/>
        System,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Service Provider")]
        ServiceProvider,
        
        /// <remarks/>
        Group,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public enum AnnouncementSelection {
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        Personal,
    }

    public enum CallLogsCollectionType
    {
        Placed,
        Missed,
        Received
    }
}
