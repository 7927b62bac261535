#pragma warning disable 1591

namespace Addins.RightNowService {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:metadata.ws.rightnow.com/v1_3")]
    public enum UsageTypeEnum {
        
        USAGE_EMAIL_ADDRESS,
        
        USAGE_URI,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:wsdl.ws.rightnow.com/v1_3", ConfigurationName="RightNowService.RightNowSyncPort")]
    public interface RightNowSyncPort {
        
        // CODEGEN: Generating message contract since the wrapper name (CreateRequest) of message CreateRequest does not match the default value (Create)
        [System.ServiceModel.OperationContractAttribute(Action="Create", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="Create", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="Create", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultDetailType), Action="Create", Name="RequestErrorFaultDetail", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="Create", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        CreateResponse Create(CreateRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetRequest) of message GetRequest does not match the default value (Get)
        [System.ServiceModel.OperationContractAttribute(Action="Get", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="Get", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="Get", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultDetailType), Action="Get", Name="RequestErrorFaultDetail", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="Get", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetResponse Get(GetRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="Update", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="Update", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="Update", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultDetailType), Action="Update", Name="RequestErrorFaultDetail", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="Update", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        UpdateResponse Update(UpdateRequest request);

        // CODEGEN: Generating message contract since the wrapper name (DestroyRequest) of message DestroyRequest does not match the default value (Destroy)
        [System.ServiceModel.OperationContractAttribute(Action="Destroy", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="Destroy", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="Destroy", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultDetailType), Action="Destroy", Name="RequestErrorFaultDetail", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="Destroy", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        DestroyResponse Destroy(DestroyRequest request);

        // CODEGEN: Generating message contract since the wrapper name (QueryObjectsRequest) of message QueryObjectsRequest does not match the default value (QueryObjects)
        [System.ServiceModel.OperationContractAttribute(Action="QueryObjects", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="QueryObjects", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="QueryObjects", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="QueryObjects", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        QueryObjectsResponse QueryObjects(QueryObjectsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (QueryCSVRequest) of message QueryCSVRequest does not match the default value (QueryCSV)
        [System.ServiceModel.OperationContractAttribute(Action="QueryCSV", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="QueryCSV", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="QueryCSV", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="QueryCSV", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        QueryCSVResponse QueryCSV(QueryCSVRequest request);

        // CODEGEN: Generating message contract since the wrapper name (ExecuteMarketingFlowRequest) of message ExecuteMarketingFlowRequest does not match the default value (ExecuteMarketingFlow)
        [System.ServiceModel.OperationContractAttribute(Action="ExecuteMarketingFlow", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="ExecuteMarketingFlow", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="ExecuteMarketingFlow", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="ExecuteMarketingFlow", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        ExecuteMarketingFlowResponse ExecuteMarketingFlow(ExecuteMarketingFlowRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetFileDataRequest) of message GetFileDataRequest does not match the default value (GetFileData)
        [System.ServiceModel.OperationContractAttribute(Action="GetFileData", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetFileData", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetFileData", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetFileData", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetFileDataResponse GetFileData(GetFileDataRequest request);

        // CODEGEN: Generating message contract since the wrapper name (ResetContactPasswordRequest) of message ResetContactPasswordRequest does not match the default value (ResetContactPassword)
        [System.ServiceModel.OperationContractAttribute(Action="ResetContactPassword", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="ResetContactPassword", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="ResetContactPassword", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="ResetContactPassword", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        ResetContactPasswordResponse ResetContactPassword(ResetContactPasswordRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SendMailingToContactRequest) of message SendMailingToContactRequest does not match the default value (SendMailingToContact)
        [System.ServiceModel.OperationContractAttribute(Action="SendMailingToContact", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="SendMailingToContact", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="SendMailingToContact", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="SendMailingToContact", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        SendMailingToContactResponse SendMailingToContact(SendMailingToContactRequest request);

        // CODEGEN: Generating message contract since the wrapper name (TransferSubObjectsRequest) of message TransferSubObjectsRequest does not match the default value (TransferSubObjects)
        [System.ServiceModel.OperationContractAttribute(Action="TransferSubObjects", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="TransferSubObjects", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="TransferSubObjects", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="TransferSubObjects", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        TransferSubObjectsResponse TransferSubObjects(TransferSubObjectsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (BatchRequest) of message BatchRequest does not match the default value (Batch)
        [System.ServiceModel.OperationContractAttribute(Action="Batch", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="Batch", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="Batch", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultDetailType), Action="Batch", Name="RequestErrorFaultDetail", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="Batch", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        BatchResponse Batch(BatchRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="GetMetaData", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetMetaData", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetMetaData", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetMetaData", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetMetaDataResponse GetMetaData(GetMetaDataRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetMetaDataForClassRequest) of message GetMetaDataForClassRequest does not match the default value (GetMetaDataForClass)
        [System.ServiceModel.OperationContractAttribute(Action="GetMetaDataForClass", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetMetaDataForClass", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetMetaDataForClass", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetMetaDataForClass", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetMetaDataForClassResponse GetMetaDataForClass(GetMetaDataForClassRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetMetaDataForOperationRequest) of message GetMetaDataForOperationRequest does not match the default value (GetMetaDataForOperation)
        [System.ServiceModel.OperationContractAttribute(Action="GetMetaDataForOperation", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetMetaDataForOperation", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetMetaDataForOperation", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetMetaDataForOperation", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetMetaDataForOperationResponse GetMetaDataForOperation(GetMetaDataForOperationRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetMetaDataLastChangeTimeRequest) of message GetMetaDataLastChangeTimeRequest does not match the default value (GetMetaDataLastChangeTime)
        [System.ServiceModel.OperationContractAttribute(Action="GetMetaDataLastChangeTime", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetMetaDataLastChangeTime", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetMetaDataLastChangeTime", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetMetaDataLastChangeTime", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetMetaDataLastChangeTimeResponse GetMetaDataLastChangeTime(GetMetaDataLastChangeTimeRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetPrimaryClassNamesRequest) of message GetPrimaryClassNamesRequest does not match the default value (GetPrimaryClassNames)
        [System.ServiceModel.OperationContractAttribute(Action="GetPrimaryClassNames", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetPrimaryClassNames", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetPrimaryClassNames", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetPrimaryClassNames", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetPrimaryClassNamesResponse GetPrimaryClassNames(GetPrimaryClassNamesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetValuesForNamedIDRequest) of message GetValuesForNamedIDRequest does not match the default value (GetValuesForNamedID)
        [System.ServiceModel.OperationContractAttribute(Action="GetValuesForNamedID", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetValuesForNamedID", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetValuesForNamedID", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetValuesForNamedID", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetValuesForNamedIDResponse GetValuesForNamedID(GetValuesForNamedIDRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetValuesForNamedIDHierarchyRequest) of message GetValuesForNamedIDHierarchyRequest does not match the default value (GetValuesForNamedIDHierarchy)
        [System.ServiceModel.OperationContractAttribute(Action="GetValuesForNamedIDHierarchy", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetValuesForNamedIDHierarchy", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetValuesForNamedIDHierarchy", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetValuesForNamedIDHierarchy", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetValuesForNamedIDHierarchyResponse GetValuesForNamedIDHierarchy(GetValuesForNamedIDHierarchyRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetSubscribableObjectsRequest) of message GetSubscribableObjectsRequest does not match the default value (GetSubscribableObjects)
        [System.ServiceModel.OperationContractAttribute(Action="GetSubscribableObjects", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="GetSubscribableObjects", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="GetSubscribableObjects", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="GetSubscribableObjects", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        GetSubscribableObjectsResponse GetSubscribableObjects(GetSubscribableObjectsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (ConvertGenericToObjectRequest) of message ConvertGenericToObjectRequest does not match the default value (ConvertGenericToObject)
        [System.ServiceModel.OperationContractAttribute(Action="ConvertGenericToObject", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="ConvertGenericToObject", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="ConvertGenericToObject", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="ConvertGenericToObject", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        ConvertGenericToObjectResponse ConvertGenericToObject(ConvertGenericToObjectRequest request);

        // CODEGEN: Generating message contract since the wrapper name (ConvertObjectToGenericRequest) of message ConvertObjectToGenericRequest does not match the default value (ConvertObjectToGeneric)
        [System.ServiceModel.OperationContractAttribute(Action="ConvertObjectToGeneric", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.RequestErrorFaultType), Action="ConvertObjectToGeneric", Name="RequestErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.ServerErrorFaultType), Action="ConvertObjectToGeneric", Name="ServerErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.FaultContractAttribute(typeof(Addins.RightNowService.UnexpectedErrorFaultType), Action="ConvertObjectToGeneric", Name="UnexpectedErrorFault", Namespace="urn:faults.ws.rightnow.com/v1_3")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.RNFault))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Addins.RightNowService.AnalyticsReportSearchFilter))]
        ConvertObjectToGenericResponse ConvertObjectToGeneric(ConvertObjectToGenericRequest request);
    }
}
#pragma warning restore 1591
