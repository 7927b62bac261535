namespace Addins.CWContact {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://connectwise.com")]
    public partial class PortalConfigSettings {
        
        private string portalNameField;
        
        private string backgroundColorField;
        
        private string menuColorField;
        
        private string buttonColorField;
        
        private string headerColorField;
        
        private string welcomeTextField;
        
        private string imageUrlField;
        
        private string portalLanguageField;
        
        private bool srTypeFlagField;
        
        private bool srSubTypeFlagField;
        
        private bool srSubTypeItemFlagField;

        private bool srContactFlagField;
        
        private bool srEnteredFlagField;
        
        private bool srStatusFlagField;
        
        private bool srSiteFlagField;

        private bool srUpdateFlagField;

        private bool srResourcesFlagField;

        private bool srRequiredFlagField;

        private bool showSlaInfoFlagField;

        private bool srBoardFlagField;

        private bool srBudgetFlagField;
        
        private bool srActualFlagField;
        
        private bool srApprovedFlagField;

        private bool srOpenTasksFlagField;

        private bool srClosedTasksFlagField;
        
        private System.Nullable<bool> pmNameFlagField;
        
        private System.Nullable<bool> pmTypeFlagField;
        
        private System.Nullable<bool> pmStatusFlagField;
        
        private System.Nullable<bool> pmManagerFlagField;
        
        private System.Nullable<bool> pmBillingMethodFlagField;
        
        private System.Nullable<bool> pmContactFlagField;
        
        private System.Nullable<bool> pmEstimatedStartFlagField;
        
        private System.Nullable<bool> pmEstimatedEndFlagField;
        
        private System.Nullable<bool> pmDescriptionFlagField;
        
        private System.Nullable<bool> pmLastUpdatedFlagField;
        
        private System.Nullable<bool> showInvPmtFlagField;
        
        private System.Nullable<bool> allowInvPmtFlagField;
        
        private System.Nullable<bool> tmBudgetHrsFlagField;
        
        private System.Nullable<bool> tmScheduledStartFlagField;
        
        private System.Nullable<bool> tmScheduledFinishFlagField;
        
        private System.Nullable<bool> tmScheduledHrsFlagField;
        
        private System.Nullable<bool> tmActualStartFlagField;
        
        private System.Nullable<bool> tmActualFinishFlagField;
        
        private System.Nullable<bool> tmActualHrsFlagField;
        
        private System.Nullable<bool> tmBillFlagField;
        
        private System.Nullable<bool> tmStatusFlagField;
        
        private System.Nullable<bool> tmAssignedFlagField;
        
        private System.Nullable<bool> ffBudgetHrsFlagField;
        
        private System.Nullable<bool> ffScheduledStartFlagField;
        
        private System.Nullable<bool> ffScheduledFinishFlagField;
        
        private System.Nullable<bool> ffScheduledHrsFlagField;
        
        private System.Nullable<bool> ffActualStartFlagField;
        
        private System.Nullable<bool> ffActualFinishFlagField;
        
        private System.Nullable<bool> ffActualHrsFlagField;
        
        private System.Nullable<bool> ffBillFlagField;
        
        private System.Nullable<bool> ffStatusFlagField;
        
        private System.Nullable<bool> ffAssignedFlagField;
        
        private System.Nullable<bool> piBudgetHrsFlagField;
        
        private System.Nullable<bool> piScheduledStartFlagField;
        
        private System.Nullable<bool> piScheduledFinishFlagField;
        
        private System.Nullable<bool> piScheduledHrsFlagField;
        
        private System.Nullable<bool> piActualStartFlagField;
        
        private System.Nullable<bool> piActualFinishFlagField;
        
        private System.Nullable<bool> piActualHrsFlagField;
        
        private System.Nullable<bool> piBillFlagField;
        
        private System.Nullable<bool> piStatusFlagField;
        
        private System.Nullable<bool> piAssignedFlagField;
        
        private PortalImage portalImageField;
        
        private CountryCaption countryCaptionField;
        
        private MouseOverData mouseOverDataField;
        
        private int idField;
        
        private bool defaultFlagField;

        /// <remarks/>
        public string PortalName {
            get {
                return this.portalNameField;
            }
            set {
                this.portalNameField = value;
            }
        }
        
        /// <remarks/>
        public string BackgroundColor {
            get {
                return this.backgroundColorField;
            }
            set {
                this.backgroundColorField = value;
            }
        }
        
        /// <remarks/>
        public string MenuColor {
            get {
                return this.menuColorField;
            }
            set {
                this.menuColorField = value;
            }
        }
        
        /// <remarks/>
        public string ButtonColor {
            get {
                return this.buttonColorField;
            }
            set {
                this.buttonColorField = value;
            }
        }
        
        /// <remarks/>
        public string HeaderColor {
            get {
                return this.headerColorField;
            }
            set {
                this.headerColorField = value;
            }
        }
        
        /// <remarks/>
        public string WelcomeText {
            get {
                return this.welcomeTextField;
            }
            set {
                this.welcomeTextField = value;
            }
        }
        
        /// <remarks/>
        public string ImageUrl {
            get {
                return this.imageUrlField;
            }
            set {
                this.imageUrlField = value;
            }
        }
        
        /// <remarks/>
        public string PortalLanguage {
            get {
                return this.portalLanguageField;
            }
            set {
                this.portalLanguageField = value;
            }
        }
        
        /// <remarks/>
        public bool SrTypeFlag {
            get {
                return this.srTypeFlagField;
            }
            set {
                this.srTypeFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrSubTypeFlag {
            get {
                return this.srSubTypeFlagField;
            }
            set {
                this.srSubTypeFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrSubTypeItemFlag {
            get {
                return this.srSubTypeItemFlagField;
            }
            set {
                this.srSubTypeItemFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrContactFlag {
            get {
                return this.srContactFlagField;
            }
            set {
                this.srContactFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrEnteredFlag {
            get {
                return this.srEnteredFlagField;
            }
            set {
                this.srEnteredFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrStatusFlag {
            get {
                return this.srStatusFlagField;
            }
            set {
                this.srStatusFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrSiteFlag {
            get {
                return this.srSiteFlagField;
            }
            set {
                this.srSiteFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrUpdateFlag {
            get {
                return this.srUpdateFlagField;
            }
            set {
                this.srUpdateFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrResourcesFlag {
            get {
                return this.srResourcesFlagField;
            }
            set {
                this.srResourcesFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrRequiredFlag {
            get {
                return this.srRequiredFlagField;
            }
            set {
                this.srRequiredFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowSlaInfoFlag {
            get {
                return this.showSlaInfoFlagField;
            }
            set {
                this.showSlaInfoFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrBoardFlag {
            get {
                return this.srBoardFlagField;
            }
            set {
                this.srBoardFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrBudgetFlag {
            get {
                return this.srBudgetFlagField;
            }
            set {
                this.srBudgetFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrActualFlag {
            get {
                return this.srActualFlagField;
            }
            set {
                this.srActualFlagField = value;
            }
        }

        /// <remarks/>
        public bool SrApprovedFlag {
            get {
                return this.srApprovedFlagField;
            }
            set {
                this.srApprovedFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrOpenTasksFlag {
            get {
                return this.srOpenTasksFlagField;
            }
            set {
                this.srOpenTasksFlagField = value;
            }
        }
        
        /// <remarks/>
        public bool SrClosedTasksFlag {
            get {
                return this.srClosedTasksFlagField;
            }
            set {
                this.srClosedTasksFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmNameFlag {
            get {
                return this.pmNameFlagField;
            }
            set {
                this.pmNameFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmTypeFlag {
            get {
                return this.pmTypeFlagField;
            }
            set {
                this.pmTypeFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmStatusFlag {
            get {
                return this.pmStatusFlagField;
            }
            set {
                this.pmStatusFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmManagerFlag {
            get {
                return this.pmManagerFlagField;
            }
            set {
                this.pmManagerFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmBillingMethodFlag {
            get {
                return this.pmBillingMethodFlagField;
            }
            set {
                this.pmBillingMethodFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmContactFlag {
            get {
                return this.pmContactFlagField;
            }
            set {
                this.pmContactFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmEstimatedStartFlag {
            get {
                return this.pmEstimatedStartFlagField;
            }
            set {
                this.pmEstimatedStartFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmEstimatedEndFlag {
            get {
                return this.pmEstimatedEndFlagField;
            }
            set {
                this.pmEstimatedEndFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmDescriptionFlag {
            get {
                return this.pmDescriptionFlagField;
            }
            set {
                this.pmDescriptionFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PmLastUpdatedFlag {
            get {
                return this.pmLastUpdatedFlagField;
            }
            set {
                this.pmLastUpdatedFlagField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> ShowInvPmtFlag {
            get {
                return this.showInvPmtFlagField;
            }
            set {
                this.showInvPmtFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> AllowInvPmtFlag {
            get {
                return this.allowInvPmtFlagField;
            }
            set {
                this.allowInvPmtFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmBudgetHrsFlag {
            get {
                return this.tmBudgetHrsFlagField;
            }
            set {
                this.tmBudgetHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmScheduledStartFlag {
            get {
                return this.tmScheduledStartFlagField;
            }
            set {
                this.tmScheduledStartFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmScheduledFinishFlag {
            get {
                return this.tmScheduledFinishFlagField;
            }
            set {
                this.tmScheduledFinishFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmScheduledHrsFlag {
            get {
                return this.tmScheduledHrsFlagField;
            }
            set {
                this.tmScheduledHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmActualStartFlag {
            get {
                return this.tmActualStartFlagField;
            }
            set {
                this.tmActualStartFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmActualFinishFlag {
            get {
                return this.tmActualFinishFlagField;
            }
            set {
                this.tmActualFinishFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmActualHrsFlag {
            get {
                return this.tmActualHrsFlagField;
            }
            set {
                this.tmActualHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmBillFlag {
            get {
                return this.tmBillFlagField;
            }
            set {
                this.tmBillFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmStatusFlag {
            get {
                return this.tmStatusFlagField;
            }
            set {
                this.tmStatusFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> TmAssignedFlag {
            get {
                return this.tmAssignedFlagField;
            }
            set {
                this.tmAssignedFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfBudgetHrsFlag {
            get {
                return this.ffBudgetHrsFlagField;
            }
            set {
                this.ffBudgetHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfScheduledStartFlag {
            get {
                return this.ffScheduledStartFlagField;
            }
            set {
                this.ffScheduledStartFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfScheduledFinishFlag {
            get {
                return this.ffScheduledFinishFlagField;
            }
            set {
                this.ffScheduledFinishFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfScheduledHrsFlag {
            get {
                return this.ffScheduledHrsFlagField;
            }
            set {
                this.ffScheduledHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfActualStartFlag {
            get {
                return this.ffActualStartFlagField;
            }
            set {
                this.ffActualStartFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfActualFinishFlag {
            get {
                return this.ffActualFinishFlagField;
            }
            set {
                this.ffActualFinishFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfActualHrsFlag {
            get {
                return this.ffActualHrsFlagField;
            }
            set {
                this.ffActualHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfBillFlag {
            get {
                return this.ffBillFlagField;
            }
            set {
                this.ffBillFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfStatusFlag {
            get {
                return this.ffStatusFlagField;
            }
            set {
                this.ffStatusFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FfAssignedFlag {
            get {
                return this.ffAssignedFlagField;
            }
            set {
                this.ffAssignedFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiBudgetHrsFlag {
            get {
                return this.piBudgetHrsFlagField;
            }
            set {
                this.piBudgetHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiScheduledStartFlag {
            get {
                return this.piScheduledStartFlagField;
            }
            set {
                this.piScheduledStartFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiScheduledFinishFlag {
            get {
                return this.piScheduledFinishFlagField;
            }
            set {
                this.piScheduledFinishFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiScheduledHrsFlag {
            get {
                return this.piScheduledHrsFlagField;
            }
            set {
                this.piScheduledHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiActualStartFlag {
            get {
                return this.piActualStartFlagField;
            }
            set {
                this.piActualStartFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiActualFinishFlag {
            get {
                return this.piActualFinishFlagField;
            }
            set {
                this.piActualFinishFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiActualHrsFlag {
            get {
                return this.piActualHrsFlagField;
            }
            set {
                this.piActualHrsFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiBillFlag {
            get {
                return this.piBillFlagField;
            }
            set {
                this.piBillFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiStatusFlag {
            get {
                return this.piStatusFlagField;
            }
            set {
                this.piStatusFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PiAssignedFlag {
            get {
                return this.piAssignedFlagField;
            }
            set {
                this.piAssignedFlagField = value;
            }
        }
        
        /// <remarks/>
        public PortalImage PortalImage {
            get {
                return this.portalImageField;
            }
            set {
                this.portalImageField = value;
            }
        }
        
        /// <remarks/>
        public CountryCaption CountryCaption {
            get {
                return this.countryCaptionField;
            }
            set {
                this.countryCaptionField = value;
            }
        }
        
        /// <remarks/>
        public MouseOverData MouseOverData {
            get {
                return this.mouseOverDataField;
            }
            set {
                this.mouseOverDataField = value;
            }
        }
        
        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public bool DefaultFlag {
            get {
                return this.defaultFlagField;
            }
            set {
                this.defaultFlagField = value;
            }
        }
    }
}
