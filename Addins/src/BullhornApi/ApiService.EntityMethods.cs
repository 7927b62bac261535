/*
 * Provides a SOAP client for ten remote operations that save, delete, look up, query and link or
 * unlink entities. Every operation takes a session string as its first argument. Each has three
 * forms. The blocking form calls Invoke and casts the first element of the returned array to the
 * operation's result type. Two Async forms call InvokeAsync with a callback delegate that is
 * created on first use. When an async call finishes, the matching private On...OperationCompleted
 * method wraps the framework's InvokeCompletedEventArgs in an operation-specific event-args object
 * and passes it to that operation's handler field, if one is set.
 */
namespace Addins.BullhornApi {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Sends the call as document/literal SOAP with wrapped parameters. Session and dto become
        /// unqualified child elements of a wrapper element named after the operation, and the
        /// reply's value is read from an unqualified element named "return". Renaming a parameter
        /// or changing these attributes changes the XML on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiSaveResult save([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] abstractDto dto) {
            // Invoke looks up this method's SOAP metadata by the name string, so the string must
            // stay equal to the C# method name. The array is matched to the parameters by
            // position, so its order must follow the signature. The call blocks until the reply
            // arrives, and a SOAP fault surfaces as a thrown exception rather than as a result.
            object[] results = this.Invoke("save", new object[] {
                        session,
                        dto});
            // Invoke returns the reply's output values with the return value at index 0. This
            // operation has no out parameters, so index 0 is the only element read.
            return ((apiSaveResult)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so a completion handler cannot use the state object to tell
        /// this call apart from other save calls.
        /// </summary>
        public void saveAsync(string session, abstractDto dto) {
            this.saveAsync(session, dto, null);
        }
        
        public void saveAsync(string session, abstractDto dto, object userState) {
            // The callback delegate is created on the first async save and kept in this field, so
            // every later call reuses the same delegate.
            if ((this.saveOperationCompleted == null)) {
                this.saveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveOperationCompleted);
            }
            // InvokeAsync returns at once. When the request succeeds, fails or is cancelled,
            // saveOperationCompleted is posted through the synchronization context that was
            // current when the call started, with userState carried back in its argument.
            this.InvokeAsync("save", new object[] {
                        session,
                        dto}, this.saveOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on completion of an async save; arg is the InvokeCompletedEventArgs built by
        /// InvokeAsync.
        /// </summary>
        private void OnsaveOperationCompleted(object arg) {
            // With no handler set, the outcome is dropped, including any Error, and nothing else
            // happens.
            if ((this.saveCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies Results, Error, Cancelled and UserState into a saveCompletedEventArgs,
                // with this client as the sender.
                this.saveCompletedHandler(this, new saveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses the same wrapped literal binding and arguments as save, but the reply is read as
        /// apiResult instead of apiSaveResult.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiResult delete([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] abstractDto dto) {
            // The "delete" string and the order session, dto must match this method's name and
            // signature for Invoke to map them.
            object[] results = this.Invoke("delete", new object[] {
                        session,
                        dto});
            return ((apiResult)(results[0]));
        }
        
        public void deleteAsync(string session, abstractDto dto) {
            this.deleteAsync(session, dto, null);
        }
        
        public void deleteAsync(string session, abstractDto dto, object userState) {
            // Creates the delete callback once and reuses it for later async deletes.
            if ((this.deleteOperationCompleted == null)) {
                this.deleteOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteOperationCompleted);
            }
            // Completion is routed to OndeleteOperationCompleted with userState returned
            // unchanged.
            this.InvokeAsync("delete", new object[] {
                        session,
                        dto}, this.deleteOperationCompleted, userState);
        }
        
        private void OndeleteOperationCompleted(object arg) {
            // Without a deleteCompletedHandler, the result or error of an async delete is
            // discarded.
            if ((this.deleteCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteCompletedHandler(this, new deleteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The C# parameter is named query1, but its XmlElement attribute names the wire element
        /// "query". Renaming query1 therefore leaves the request XML unchanged, while changing the
        /// attribute string would alter it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiQueryResult query([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute("query", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] dtoQuery query1) {
            // The second array slot holds query1 and travels as the "query" element.
            object[] results = this.Invoke("query", new object[] {
                        session,
                        query1});
            return ((apiQueryResult)(results[0]));
        }
        
        public void queryAsync(string session, dtoQuery query1) {
            this.queryAsync(session, query1, null);
        }
        
        public void queryAsync(string session, dtoQuery query1, object userState) {
            // Creates the query callback once and reuses it for later async queries.
            if ((this.queryOperationCompleted == null)) {
                this.queryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnqueryOperationCompleted);
            }
            this.InvokeAsync("query", new object[] {
                        session,
                        query1}, this.queryOperationCompleted, userState);
        }
        
        private void OnqueryOperationCompleted(object arg) {
            // Without a queryCompletedHandler, the async query outcome is discarded.
            if ((this.queryCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.queryCompletedHandler(this, new queryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends five values in order: session, entity name, entity id, association name and the id
        /// to link. Both ids are typed object, so XmlSerializer writes each one according to the
        /// runtime type of the value passed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiAssociateResult associate([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string associationName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object associateId) {
            // The order here must match the five-parameter signature, because Invoke maps values
            // by position.
            object[] results = this.Invoke("associate", new object[] {
                        session,
                        entityName,
                        id,
                        associationName,
                        associateId});
            return ((apiAssociateResult)(results[0]));
        }
        
        public void associateAsync(string session, string entityName, object id, string associationName, object associateId) {
            this.associateAsync(session, entityName, id, associationName, associateId, null);
        }
        
        /// <summary>
        /// Creates the associate callback once and reuses it for later async calls.
        /// </summary>
        public void associateAsync(string session, string entityName, object id, string associationName, object associateId, object userState) {
            if ((this.associateOperationCompleted == null)) {
                this.associateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnassociateOperationCompleted);
            }
            this.InvokeAsync("associate", new object[] {
                        session,
                        entityName,
                        id,
                        associationName,
                        associateId}, this.associateOperationCompleted, userState);
        }
        
        private void OnassociateOperationCompleted(object arg) {
            // Without an associateCompletedHandler, the outcome of an async associate is
            // discarded.
            if ((this.associateCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.associateCompletedHandler(this, new associateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// XmlElement("ids") on an object[] makes XmlSerializer write each array item as its own
        /// "ids" element directly inside the wrapper, with no enclosing array element. An empty or
        /// null array produces no ids elements at all.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiFindMultipleResult findMultiple([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute("ids", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object[] ids) {
            // Passes the ids array as a single slot of the parameter array; its items are expanded
            // only during serialization.
            object[] results = this.Invoke("findMultiple", new object[] {
                        session,
                        entityName,
                        ids});
            return ((apiFindMultipleResult)(results[0]));
        }
        
        public void findMultipleAsync(string session, string entityName, object[] ids) {
            this.findMultipleAsync(session, entityName, ids, null);
        }
        
        public void findMultipleAsync(string session, string entityName, object[] ids, object userState) {
            // Creates the findMultiple callback once and reuses it for later async calls.
            if ((this.findMultipleOperationCompleted == null)) {
                this.findMultipleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindMultipleOperationCompleted);
            }
            this.InvokeAsync("findMultiple", new object[] {
                        session,
                        entityName,
                        ids}, this.findMultipleOperationCompleted, userState);
        }
        
        private void OnfindMultipleOperationCompleted(object arg) {
            // Without a findMultipleCompletedHandler, the async outcome is discarded.
            if ((this.findMultipleCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findMultipleCompletedHandler(this, new findMultipleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends an entity name and id instead of a dto, and shares the apiResult reply type with
        /// delete. Async completion still goes to its own handler and event-args type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiResult deleteById([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id) {
            // The order session, entityName, id must match the signature for Invoke to map the
            // values.
            object[] results = this.Invoke("deleteById", new object[] {
                        session,
                        entityName,
                        id});
            return ((apiResult)(results[0]));
        }
        
        public void deleteByIdAsync(string session, string entityName, object id) {
            this.deleteByIdAsync(session, entityName, id, null);
        }
        
        public void deleteByIdAsync(string session, string entityName, object id, object userState) {
            // Creates the deleteById callback once and reuses it for later async calls.
            if ((this.deleteByIdOperationCompleted == null)) {
                this.deleteByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteByIdOperationCompleted);
            }
            this.InvokeAsync("deleteById", new object[] {
                        session,
                        entityName,
                        id}, this.deleteByIdOperationCompleted, userState);
        }
        
        private void OndeleteByIdOperationCompleted(object arg) {
            // Without a deleteByIdCompletedHandler, the async outcome is discarded.
            if ((this.deleteByIdCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteByIdCompletedHandler(this, new deleteByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends four values (session, entity name, id and association name) and reads the reply as
        /// apiGetAssociationIdsResult.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetAssociationIdsResult getAssociationIds([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string associationName) {
            // The four-element order must match the signature; adding a parameter means adding it
            // here in the same position.
            object[] results = this.Invoke("getAssociationIds", new object[] {
                        session,
                        entityName,
                        id,
                        associationName});
            return ((apiGetAssociationIdsResult)(results[0]));
        }
        
        public void getAssociationIdsAsync(string session, string entityName, object id, string associationName) {
            this.getAssociationIdsAsync(session, entityName, id, associationName, null);
        }
        
        public void getAssociationIdsAsync(string session, string entityName, object id, string associationName, object userState) {
            // Creates the getAssociationIds callback once and reuses it for later async calls.
            if ((this.getAssociationIdsOperationCompleted == null)) {
                this.getAssociationIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAssociationIdsOperationCompleted);
            }
            this.InvokeAsync("getAssociationIds", new object[] {
                        session,
                        entityName,
                        id,
                        associationName}, this.getAssociationIdsOperationCompleted, userState);
        }
        
        private void OngetAssociationIdsOperationCompleted(object arg) {
            // Without a getAssociationIdsCompletedHandler, the async outcome is discarded.
            if ((this.getAssociationIdsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAssociationIdsCompletedHandler(this, new getAssociationIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Differs from associate only in its last argument, an array written as repeated
        /// "associateIds" elements. It returns the same apiAssociateResult type, so blocking
        /// callers can handle both replies alike.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiAssociateResult associateMultiple([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string associationName, [System.Xml.Serialization.XmlElementAttribute("associateIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object[] associateIds) {
            // The associateIds array occupies the fifth slot and is expanded into elements only
            // when serialized.
            object[] results = this.Invoke("associateMultiple", new object[] {
                        session,
                        entityName,
                        id,
                        associationName,
                        associateIds});
            return ((apiAssociateResult)(results[0]));
        }
        
        public void associateMultipleAsync(string session, string entityName, object id, string associationName, object[] associateIds) {
            this.associateMultipleAsync(session, entityName, id, associationName, associateIds, null);
        }
        
        public void associateMultipleAsync(string session, string entityName, object id, string associationName, object[] associateIds, object userState) {
            // Creates the associateMultiple callback once and reuses it for later async calls.
            if ((this.associateMultipleOperationCompleted == null)) {
                this.associateMultipleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnassociateMultipleOperationCompleted);
            }
            this.InvokeAsync("associateMultiple", new object[] {
                        session,
                        entityName,
                        id,
                        associationName,
                        associateIds}, this.associateMultipleOperationCompleted, userState);
        }
        
        private void OnassociateMultipleOperationCompleted(object arg) {
            // Completion goes to associateMultipleCompletedHandler, not associateCompletedHandler,
            // even though the blocking result types match.
            if ((this.associateMultipleCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.associateMultipleCompletedHandler(this, new associateMultipleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same five parameters in the same order as associate, but reads the reply as
        /// apiUnassociateResult.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiUnassociateResult unassociate([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string associationName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object associateId) {
            // The order must match the signature, because Invoke maps values by position.
            object[] results = this.Invoke("unassociate", new object[] {
                        session,
                        entityName,
                        id,
                        associationName,
                        associateId});
            return ((apiUnassociateResult)(results[0]));
        }
        
        public void unassociateAsync(string session, string entityName, object id, string associationName, object associateId) {
            this.unassociateAsync(session, entityName, id, associationName, associateId, null);
        }
        
        public void unassociateAsync(string session, string entityName, object id, string associationName, object associateId, object userState) {
            // Creates the unassociate callback once and reuses it for later async calls.
            if ((this.unassociateOperationCompleted == null)) {
                this.unassociateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnunassociateOperationCompleted);
            }
            this.InvokeAsync("unassociate", new object[] {
                        session,
                        entityName,
                        id,
                        associationName,
                        associateId}, this.unassociateOperationCompleted, userState);
        }
        
        private void OnunassociateOperationCompleted(object arg) {
            // Without an unassociateCompletedHandler, the async outcome is discarded.
            if ((this.unassociateCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unassociateCompletedHandler(this, new unassociateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes an array of ids written as repeated "associateIds" elements, and shares the
        /// apiUnassociateResult reply type with unassociate.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiUnassociateResult unassociateMultiple([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object id, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string associationName, [System.Xml.Serialization.XmlElementAttribute("associateIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object[] associateIds) {
            // The associateIds array occupies the fifth slot, matching its position in the
            // signature.
            object[] results = this.Invoke("unassociateMultiple", new object[] {
                        session,
                        entityName,
                        id,
                        associationName,
                        associateIds});
            return ((apiUnassociateResult)(results[0]));
        }
        
        public void unassociateMultipleAsync(string session, string entityName, object id, string associationName, object[] associateIds) {
            this.unassociateMultipleAsync(session, entityName, id, associationName, associateIds, null);
        }
        
        public void unassociateMultipleAsync(string session, string entityName, object id, string associationName, object[] associateIds, object userState) {
            // Creates the unassociateMultiple callback once and reuses it for later async calls.
            if ((this.unassociateMultipleOperationCompleted == null)) {
                this.unassociateMultipleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnunassociateMultipleOperationCompleted);
            }
            this.InvokeAsync("unassociateMultiple", new object[] {
                        session,
                        entityName,
                        id,
                        associationName,
                        associateIds}, this.unassociateMultipleOperationCompleted, userState);
        }
        
        private void OnunassociateMultipleOperationCompleted(object arg) {
            // Without an unassociateMultipleCompletedHandler, the async outcome, including any
            // error, is discarded.
            if ((this.unassociateMultipleCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data in unassociateMultipleCompletedEventArgs, with this
                // client as the sender.
                this.unassociateMultipleCompletedHandler(this, new unassociateMultipleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
