namespace Addins.wsNetSuite {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum SearchRecordType {
        
        /// <remarks/>
        account,
        
        /// <remarks/>
        accountingPeriod,
        
        /// <remarks/>
        appDefinition,
        
        /// <remarks/>
        appPackage,
        
        /// <remarks/>
        assemblyItem,
        
        /// <remarks/>
        bin,
        
        /// <remarks/>
        budget,
        
        /// <remarks/>
        calendarEvent,
        
        /// <remarks/>
        campaign,
        
        /// <remarks/>
        classification,
        
        /// <remarks/>
        contact,
        
        /// <remarks/>
        customer,
        
        /// <remarks/>
        customerMessage,
        
        /// <remarks/>
        customRecord,
        
        /// <remarks/>
        department,
        
        /// <remarks/>
        employee,
        
        /// <remarks/>
        entityGroup,
        
        /// <remarks/>
        file,
        
        /// <remarks/>
        folder,
        
        /// <remarks/>
        giftCertificate,
        
        /// <remarks/>
        groupMember,
        
        /// <remarks/>
        inventoryNumber,
        
        /// <remarks/>
        item,
        
        /// <remarks/>
        issue,
        
        /// <remarks/>
        job,
        
        /// <remarks/>
        location,
        
        /// <remarks/>
        lotNumberedAssemblyItem,
        
        /// <remarks/>
        message,
        
        /// <remarks/>
        nexus,
        
        /// <remarks/>
        note,
        
        /// <remarks/>
        opportunity,
        
        /// <remarks/>
        otherNameCategory,
        
        /// <remarks/>
        partner,
        
        /// <remarks/>
        phoneCall,
        
        /// <remarks/>
        priceLevel,
        
        /// <remarks/>
        pricingGroup,
        
        /// <remarks/>
        projectTask,
        
        /// <remarks/>
        promotionCode,
        
        /// <remarks/>
        revRecSchedule,
        
        /// <remarks/>
        revRecTemplate,
        
        /// <remarks/>
        salesRole,
        
        /// <remarks/>
        serializedAssemblyItem,
        
        /// <remarks/>
        solution,
        
        /// <remarks/>
        siteCategory,
        
        /// <remarks/>
        subsidiary,
        
        /// <remarks/>
        supportCase,
        
        /// <remarks/>
        task,
        
        /// <remarks/>
        timeBill,
        
        /// <remarks/>
        topic,
        
        /// <remarks/>
        transaction,
        
        /// <remarks/>
        vendor,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum SearchStringFieldOperator {
        
        /// <remarks/>
        contains,
        
        /// <remarks/>
        doesNotContain,
        
        /// <remarks/>
        doesNotStartWith,
        
        /// <remarks/>
        empty,
        
        /// <remarks/>
        hasKeywords,
        
        /// <remarks/>
        @is,
        
        /// <remarks/>
        isNot,
        
        /// <remarks/>
        notEmpty,
        
        /// <remarks/>
        startsWith,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.core_2012_2.platform.webservices.netsuite.com")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum SearchTextNumberFieldOperator {
        
        /// <remarks/>
        between,
        
        /// <remarks/>
        empty,
        
        /// <remarks/>
        equalTo,
        
        /// <remarks/>
        greaterThan,
        
        /// <remarks/>
        greaterThanOrEqualTo,
        
        /// <remarks/>
        lessThan,
        
        /// <remarks/>
        lessThanOrEqualTo,
        
        /// <remarks/>
        notBetween,
        
        /// <remarks/>
        notEmpty,
        
        /// <remarks/>
        notEqualTo,
        
        /// <remarks/>
        notGreaterThan,
        
        /// <remarks/>
        notGreaterThanOrEqualTo,
        
        /// <remarks/>
        notLessThan,
        
        /// <remarks/>
        notLessThanOrEqualTo,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:types.support_2012_2.lists.webservices.netsuite.com")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    public enum SolutionStatus {
        
        /// <remarks/>
        _approved,
        
        /// <remarks/>
        _unapproved,
    }
}
