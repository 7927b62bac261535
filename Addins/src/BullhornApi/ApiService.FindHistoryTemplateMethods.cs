/*
 * Wraps remote SOAP operations as client methods on the partial ApiService proxy, covering client
 * corporation templates, resume parsing, event counts, edit history lookups and a generic entity
 * find. Most operations come in four parts: a blocking method that calls Invoke with the operation
 * name and a positional argument array and casts the first returned element; a short Async
 * overload that passes a null userState; a full Async overload that caches a SendOrPostCallback in
 * a field and calls InvokeAsync; and a private completion method that turns
 * InvokeCompletedEventArgs into a typed event args object for the matching handler.
 */
namespace Addins.BullhornApi {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.ComponentModel;
    
    
    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts the call without blocking and returns at once. userState comes back as UserState
        /// on the completion arguments, and it is the value CancelAsync takes to pick out this call
        /// among several pending ones.
        /// </summary>
        public void getClientCorporationTemplateIdsAsync(string session, object userState) {
            // The callback delegate is built on the first async call for this operation and kept
            // in the field. Later calls reuse that one delegate instead of allocating a new one
            // each time.
            if ((this.getClientCorporationTemplateIdsOperationCompleted == null)) {
                this.getClientCorporationTemplateIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetClientCorporationTemplateIdsOperationCompleted);
            }
            // InvokeAsync looks up the operation by this name among the SOAP-attributed methods of
            // the proxy, so the string must keep matching that name exactly. Here the argument
            // array holds only the session. The result arrives later through the cached callback,
            // which is posted to the synchronization context captured when the call began.
            this.InvokeAsync("getClientCorporationTemplateIds", new object[] {
                        session}, this.getClientCorporationTemplateIdsOperationCompleted, userState);
        }
        
        private void OngetClientCorporationTemplateIdsOperationCompleted(object arg) {
            // If getClientCorporationTemplateIdsCompletedHandler has no subscribers, the outcome of the call, including any error, is dropped
            // without notice. The async path never throws to the caller; a failure only shows up
            // through Error on the event arguments.
            if ((this.getClientCorporationTemplateIdsCompletedHandler != null)) {
                // The cast holds because the shown code hands this method to InvokeAsync only as
                // its completion callback, and that callback receives an InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed unchanged into the typed
                // arguments. A subscriber should check Error and Cancelled before it reads any
                // result.
                this.getClientCorporationTemplateIdsCompletedHandler(this, new getClientCorporationTemplateIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// An empty SOAPAction, literal use and wrapped style mean the request body is one element
        /// named after the operation in the service namespace. That element holds unqualified child
        /// elements in parameter order. The reply's unqualified "return" element becomes
        /// results[0].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetClientCorporationTemplateMetadataResult getClientCorporationTemplateMetadata([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int templateId) {
            // Invoke blocks until the reply arrives. A SOAP fault is thrown to the caller as a
            // SoapException, and a transport failure as a WebException. The values go in the same
            // order as the parameters: session, then templateId.
            object[] results = this.Invoke("getClientCorporationTemplateMetadata", new object[] {
                        session,
                        templateId});
            // Invoke returns the decoded response parts as an object array with the return value
            // first. If that value is null, the cast passes the null through unchanged.
            return ((apiGetClientCorporationTemplateMetadataResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState, so the completion handler sees UserState as null and
        /// cannot tell this call apart from other calls made the same way.
        /// </summary>
        public void getClientCorporationTemplateMetadataAsync(string session, int templateId) {
            this.getClientCorporationTemplateMetadataAsync(session, templateId, null);
        }
        
        /// <summary>
        /// Follows the same steps as the other full Async overloads. templateId comes after session
        /// in the array, matching the parameter order of the blocking method with the same name.
        /// </summary>
        public void getClientCorporationTemplateMetadataAsync(string session, int templateId, object userState) {
            if ((this.getClientCorporationTemplateMetadataOperationCompleted == null)) {
                this.getClientCorporationTemplateMetadataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetClientCorporationTemplateMetadataOperationCompleted);
            }
            // The operation name ties this async call to the SOAP attributes on
            // getClientCorporationTemplateMetadata. If that method were renamed without updating
            // this string, the lookup by name would no longer find it.
            this.InvokeAsync("getClientCorporationTemplateMetadata", new object[] {
                        session,
                        templateId}, this.getClientCorporationTemplateMetadataOperationCompleted, userState);
        }
        
        /// <summary>
        /// The same dispatch rule applies here: with no subscriber on getClientCorporationTemplateMetadataCompletedHandler, the result and any error
        /// are discarded.
        /// </summary>
        private void OngetClientCorporationTemplateMetadataOperationCompleted(object arg) {
            if ((this.getClientCorporationTemplateMetadataCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A new typed arguments object is created for each completion. It carries the same
                // four values as the generic arguments, so UserState still identifies the call.
                this.getClientCorporationTemplateMetadataCompletedHandler(this, new getClientCorporationTemplateMetadataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This operation is keyed by two ids. Both are plain ints, so each is always written as an
        /// element, and a zero is sent as 0 rather than left out.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetEntityTemplateDataIdsResult getClientCorporationTemplateDataIds([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int templateId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int clientCorporationId) {
            // The values are matched to parameters by position. Swapping templateId and
            // clientCorporationId in this array would still compile, but each value would then be
            // sent under the other's element name.
            object[] results = this.Invoke("getClientCorporationTemplateDataIds", new object[] {
                        session,
                        templateId,
                        clientCorporationId});
            // The reply is cast to apiGetEntityTemplateDataIdsResult. A mismatched reply type
            // would fail here with an InvalidCastException rather than inside Invoke.
            return ((apiGetEntityTemplateDataIdsResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null userState.
        /// </summary>
        public void getClientCorporationTemplateDataIdsAsync(string session, int templateId, int clientCorporationId) {
            this.getClientCorporationTemplateDataIdsAsync(session, templateId, clientCorporationId, null);
        }
        
        /// <summary>
        /// The argument order in this array has to match the blocking
        /// getClientCorporationTemplateDataIds parameters, because the async path serializes with
        /// that method's metadata.
        /// </summary>
        public void getClientCorporationTemplateDataIdsAsync(string session, int templateId, int clientCorporationId, object userState) {
            if ((this.getClientCorporationTemplateDataIdsOperationCompleted == null)) {
                this.getClientCorporationTemplateDataIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetClientCorporationTemplateDataIdsOperationCompleted);
            }
            // session, templateId and clientCorporationId go in as the array, and the cached
            // callback receives the outcome later.
            this.InvokeAsync("getClientCorporationTemplateDataIds", new object[] {
                        session,
                        templateId,
                        clientCorporationId}, this.getClientCorporationTemplateDataIdsOperationCompleted, userState);
        }
        
        private void OngetClientCorporationTemplateDataIdsOperationCompleted(object arg) {
            // With no subscriber, the completed operation simply ends here, as described for the
            // other handlers.
            if ((this.getClientCorporationTemplateDataIdsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers read the ids result from the typed arguments created here.
                this.getClientCorporationTemplateDataIdsCompletedHandler(this, new getClientCorporationTemplateDataIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This operation narrows the lookup to a single data record. For example, a call with ids
        /// 5, 12 and 40 sends templateId 5, clientCorporationId 12 and dataId 40.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetEntityTemplateDataResult getClientCorporationTemplateData([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int templateId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int clientCorporationId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int dataId) {
            // The four values fill the array in parameter order. Like the other ids, dataId is
            // boxed into the object array and serialized as an unqualified int element.
            object[] results = this.Invoke("getClientCorporationTemplateData", new object[] {
                        session,
                        templateId,
                        clientCorporationId,
                        dataId});
            // The return element is decoded as apiGetEntityTemplateDataResult and taken from the
            // first slot of the results.
            return ((apiGetEntityTemplateDataResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState, keeping the four-id order unchanged.
        /// </summary>
        public void getClientCorporationTemplateDataAsync(string session, int templateId, int clientCorporationId, int dataId) {
            this.getClientCorporationTemplateDataAsync(session, templateId, clientCorporationId, dataId, null);
        }
        
        /// <summary>
        /// Creates the callback on the first use, then starts the four-argument call.
        /// </summary>
        public void getClientCorporationTemplateDataAsync(string session, int templateId, int clientCorporationId, int dataId, object userState) {
            if ((this.getClientCorporationTemplateDataOperationCompleted == null)) {
                this.getClientCorporationTemplateDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetClientCorporationTemplateDataOperationCompleted);
            }
            // The operation name and argument order here must line up with the blocking
            // getClientCorporationTemplateData method.
            this.InvokeAsync("getClientCorporationTemplateData", new object[] {
                        session,
                        templateId,
                        clientCorporationId,
                        dataId}, this.getClientCorporationTemplateDataOperationCompleted, userState);
        }
        
        private void OngetClientCorporationTemplateDataOperationCompleted(object arg) {
            // The handler check and the raise are separate reads of the handler field. The event
            // args built below are only for a subscriber that was present at the check.
            if ((this.getClientCorporationTemplateDataCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the completion data on as
                // getClientCorporationTemplateDataCompletedEventArgs.
                this.getClientCorporationTemplateDataCompletedHandler(this, new getClientCorporationTemplateDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The base64Binary data type makes the serializer write the byte array as base64 text, so
        /// 3 input bytes become 4 characters. The caller supplies raw bytes. Because of
        /// IsNullable=true, a null array is sent as an element marked xsi:nil rather than being
        /// left out.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiParseResumeResult parseResume([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary", IsNullable=true)] byte[] base64ChunkedResume) {
            // The whole byte array goes into a single request. Its encoded size grows by about
            // four characters for every three input bytes.
            object[] results = this.Invoke("parseResume", new object[] {
                        session,
                        base64ChunkedResume});
            // The parse result is cast from the first response element.
            return ((apiParseResumeResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the full overload with a null userState.
        /// </summary>
        public void parseResumeAsync(string session, byte[] base64ChunkedResume) {
            this.parseResumeAsync(session, base64ChunkedResume, null);
        }
        
        /// <summary>
        /// Same pattern as the other async methods, with the byte array placed second in the
        /// argument array.
        /// </summary>
        public void parseResumeAsync(string session, byte[] base64ChunkedResume, object userState) {
            if ((this.parseResumeOperationCompleted == null)) {
                this.parseResumeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnparseResumeOperationCompleted);
            }
            // The array and the session are handed to InvokeAsync, which returns without waiting
            // for the upload or the parse.
            this.InvokeAsync("parseResume", new object[] {
                        session,
                        base64ChunkedResume}, this.parseResumeOperationCompleted, userState);
        }
        
        private void OnparseResumeOperationCompleted(object arg) {
            // When this handler has no subscriber, a parse failure reported through Error is not
            // seen by anyone.
            if ((this.parseResumeCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the outcome as parseResumeCompletedEventArgs for the subscriber.
                this.parseResumeCompletedHandler(this, new parseResumeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a session and a subscriptionId string and returns an event count result. Both
        /// strings are sent as unqualified elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiEventsCountResult eventsCount([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subscriptionId) {
            // A null subscriptionId would go into the array as null. It is not checked here before
            // the request is made.
            object[] results = this.Invoke("eventsCount", new object[] {
                        session,
                        subscriptionId});
            // Returns the first response element cast to apiEventsCountResult.
            return ((apiEventsCountResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void eventsCountAsync(string session, string subscriptionId) {
            this.eventsCountAsync(session, subscriptionId, null);
        }
        
        /// <summary>
        /// Caches the completion delegate on first use, then starts the call.
        /// </summary>
        public void eventsCountAsync(string session, string subscriptionId, object userState) {
            if ((this.eventsCountOperationCompleted == null)) {
                this.eventsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OneventsCountOperationCompleted);
            }
            // The two string arguments go in parameter order under the operation name
            // "eventsCount".
            this.InvokeAsync("eventsCount", new object[] {
                        session,
                        subscriptionId}, this.eventsCountOperationCompleted, userState);
        }
        
        private void OneventsCountOperationCompleted(object arg) {
            if ((this.eventsCountCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Delivers the count outcome through eventsCountCompletedEventArgs.
                this.eventsCountCompletedHandler(this, new eventsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// id is declared as object, so the serializer writes an xsi:type attribute naming its
        /// runtime type. An int id, for example, is tagged as an xsd int. The runtime type must be
        /// one the serializer can handle.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetEditHistoryResult getEditHistory([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id) {
            // Sends entityName and id after the session, so the service receives the entity kind
            // together with its key.
            object[] results = this.Invoke("getEditHistory", new object[] {
                        session,
                        entityName,
                        id});
            // The history result type is shared by getEditHistory, getEditHistoryByTransactionId
            // and getEditHistoryByDates, so callers can handle all three replies alike.
            return ((apiGetEditHistoryResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getEditHistoryAsync(string session, string entityName, object id) {
            this.getEditHistoryAsync(session, entityName, id, null);
        }
        
        /// <summary>
        /// Caches the callback for getEditHistory and then starts the three-argument call.
        /// </summary>
        public void getEditHistoryAsync(string session, string entityName, object id, object userState) {
            if ((this.getEditHistoryOperationCompleted == null)) {
                this.getEditHistoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetEditHistoryOperationCompleted);
            }
            // The object id is boxed as given and typed at serialization time.
            this.InvokeAsync("getEditHistory", new object[] {
                        session,
                        entityName,
                        id}, this.getEditHistoryOperationCompleted, userState);
        }
        
        private void OngetEditHistoryOperationCompleted(object arg) {
            if ((this.getEditHistoryCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds getEditHistoryCompletedEventArgs from the generic completion data.
                this.getEditHistoryCompletedHandler(this, new getEditHistoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Adds a transactionId string after the entity name and id, so the request names the
        /// transaction as well as the entity.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetEditHistoryResult getEditHistoryByTransactionId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string transactionId) {
            // transactionId goes last in the array, matching its position among the parameters.
            object[] results = this.Invoke("getEditHistoryByTransactionId", new object[] {
                        session,
                        entityName,
                        id,
                        transactionId});
            // Uses the same result cast as the other history lookups.
            return ((apiGetEditHistoryResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getEditHistoryByTransactionIdAsync(string session, string entityName, object id, string transactionId) {
            this.getEditHistoryByTransactionIdAsync(session, entityName, id, transactionId, null);
        }
        
        /// <summary>
        /// Creates the callback once, then dispatches the four-argument call.
        /// </summary>
        public void getEditHistoryByTransactionIdAsync(string session, string entityName, object id, string transactionId, object userState) {
            if ((this.getEditHistoryByTransactionIdOperationCompleted == null)) {
                this.getEditHistoryByTransactionIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetEditHistoryByTransactionIdOperationCompleted);
            }
            // Both the operation name and the argument order must match
            // getEditHistoryByTransactionId.
            this.InvokeAsync("getEditHistoryByTransactionId", new object[] {
                        session,
                        entityName,
                        id,
                        transactionId}, this.getEditHistoryByTransactionIdOperationCompleted, userState);
        }
        
        private void OngetEditHistoryByTransactionIdOperationCompleted(object arg) {
            if ((this.getEditHistoryByTransactionIdCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises the typed completion for the transaction lookup.
                this.getEditHistoryByTransactionIdCompletedHandler(this, new getEditHistoryByTransactionIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Each DateTime has a companion bool marked XmlIgnore. The bool is never sent as its own
        /// element. Instead it tells the serializer whether to write the matching date, so a false
        /// startDateSpecified leaves startDate out of the request entirely.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetEditHistoryResult getEditHistoryByDates([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] System.DateTime startDate, [System.Xml.Serialization.XmlIgnoreAttribute()] [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] bool startDateSpecified, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] System.DateTime endDate, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool endDateSpecified) {
            // All seven values go into the array, flags included, because values are matched to
            // parameters by position. Leaving a flag out would shift every later value onto the
            // wrong parameter.
            object[] results = this.Invoke("getEditHistoryByDates", new object[] {
                        session,
                        entityName,
                        id,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified});
            // Returns the first response element as apiGetEditHistoryResult.
            return ((apiGetEditHistoryResult)(results[0]));
        }
        
        /// <summary>
        /// For example, passing startDateSpecified true and endDateSpecified false sends only
        /// startDate, and the endDate value passed is ignored.
        /// </summary>
        public void getEditHistoryByDatesAsync(string session, string entityName, object id, System.DateTime startDate, bool startDateSpecified, System.DateTime endDate, bool endDateSpecified) {
            this.getEditHistoryByDatesAsync(session, entityName, id, startDate, startDateSpecified, endDate, endDateSpecified, null);
        }
        
        /// <summary>
        /// Caches the callback and then passes on all seven arguments, including the specified
        /// flags.
        /// </summary>
        public void getEditHistoryByDatesAsync(string session, string entityName, object id, System.DateTime startDate, bool startDateSpecified, System.DateTime endDate, bool endDateSpecified, object userState) {
            if ((this.getEditHistoryByDatesOperationCompleted == null)) {
                this.getEditHistoryByDatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetEditHistoryByDatesOperationCompleted);
            }
            // The flags travel in the array in the same positions as in the blocking method, so
            // the serializer can decide which dates to write.
            this.InvokeAsync("getEditHistoryByDates", new object[] {
                        session,
                        entityName,
                        id,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified}, this.getEditHistoryByDatesOperationCompleted, userState);
        }
        
        private void OngetEditHistoryByDatesOperationCompleted(object arg) {
            if ((this.getEditHistoryByDatesCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the outcome as getEditHistoryByDatesCompletedEventArgs.
                this.getEditHistoryByDatesCompletedHandler(this, new getEditHistoryByDatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Looks up one entity by its kind and id. Like the history calls, it takes id as object,
        /// so the id is typed at runtime.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiFindResult find([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id) {
            // The array order is session, entityName, id, matching the parameter order.
            object[] results = this.Invoke("find", new object[] {
                        session,
                        entityName,
                        id});
            // The found entity comes back wrapped in apiFindResult from the first response slot.
            return ((apiFindResult)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void findAsync(string session, string entityName, object id) {
            this.findAsync(session, entityName, id, null);
        }
        
        /// <summary>
        /// Creates the callback on first use, then starts the find without blocking.
        /// </summary>
        public void findAsync(string session, string entityName, object id, object userState) {
            if ((this.findOperationCompleted == null)) {
                this.findOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindOperationCompleted);
            }
            // The operation name "find" must match the blocking find method, which defines the
            // SOAP message shape.
            this.InvokeAsync("find", new object[] {
                        session,
                        entityName,
                        id}, this.findOperationCompleted, userState);
        }
        
        /// <summary>
        /// Like every other completion handler here, this one drops the result when findCompletedHandler has no
        /// subscribers.
        /// </summary>
        private void OnfindOperationCompleted(object arg) {
            if ((this.findCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the results, error, cancellation flag and user state on to
                // findCompletedEventArgs.
                this.findCompletedHandler(this, new findCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
