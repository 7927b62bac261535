#pragma warning disable 1591

namespace Addins.SageCRM7 {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web;
    using System.Xml.Schema;
    using System.Web.Services;
    using System.Web.Services.Description;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/type")]
    public enum crmrecordtype {
        
        /// <remarks/>
        @string,
        
        /// <remarks/>
        datetime,
        
        /// <remarks/>
        integer,
        
        /// <remarks/>
        @decimal,
        
        /// <remarks/>
        crmrecord,
        
        /// <remarks/>
        multiselectfield,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void getallmetadataCompletedEventHandler(object sender, getallmetadataCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void addrecordCompletedEventHandler(object sender, addrecordCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void addCompletedEventHandler(object sender, addCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void addresourceCompletedEventHandler(object sender, addresourceCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void altercolumnwidthCompletedEventHandler(object sender, altercolumnwidthCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void deleteCompletedEventHandler(object sender, deleteCompletedEventArgs e);
}
#pragma warning restore 1591
