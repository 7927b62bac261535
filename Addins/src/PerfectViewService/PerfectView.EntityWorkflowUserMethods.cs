/*
 * Exposes a set of remote SOAP document-literal operations as typed methods on a web service
 * client proxy, and offers each operation in three forms. The synchronous method packs its
 * arguments, in parameter order, into an object array and passes it to Invoke. It then blocks for
 * the reply and casts the first returned object to the operation's result type. The asynchronous
 * pair hands the same array to InvokeAsync, and the shorter overload of that pair only supplies a
 * null user state. A per-operation SendOrPostCallback field, created on first use and then reused,
 * routes the finished call to a private handler. That handler wraps the base class's
 * InvokeCompletedEventArgs in an operation-specific event args object and raises the matching
 * Completed event when it has subscribers.
 */
namespace Addins.PerfectViewService {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public void DatabaseHasAccessAsync(ApiCredentials credentials, object userState) {
            // The callback delegate is built lazily on the first asynchronous call and kept in its
            // field, so later calls reuse the same instance instead of allocating a new delegate
            // each time.
            if ((this.DatabaseHasAccessOperationCompleted == null)) {
                // The delegate points at the private handler below, so the name of the field, the
                // handler and the event must stay paired for each operation.
                this.DatabaseHasAccessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDatabaseHasAccessOperationCompleted);
            }
            // InvokeAsync returns at once. The operation name must match a method of this class
            // that carries the SOAP attribute, because the base class reads the action, namespaces
            // and parameter layout from that method by name. The user state travels with the call
            // and comes back as UserState on the completion event.
            this.InvokeAsync("DatabaseHasAccess", new object[] {
                        credentials}, this.DatabaseHasAccessOperationCompleted, userState);
        }
        
        /// <summary>
        /// InvokeAsync posts this handler through the synchronization context captured when the
        /// call began. A subscriber that started the call on a UI thread is therefore called back
        /// on that thread. When nobody has subscribed, the reply, including any error, is dropped.
        /// </summary>
        private void OnDatabaseHasAccessOperationCompleted(object arg) {
            if ((this.DatabaseHasAccessCompleted != null)) {
                // InvokeAsync is the only place that passes this handler, and it hands over an
                // InvokeCompletedEventArgs. Results holds the deserialized return values, and when
                // the call failed or was cancelled, Error or Cancelled is set.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are passed along and not thrown here, so a failed call
                // reaches the caller through the event arguments and never as an exception from
                // the Async method that started it.
                this.DatabaseHasAccessCompleted(this, new DatabaseHasAccessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/EnumerationGetItems", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EnumerationGetItemsResult EnumerationGetItems(ApiCredentials credentials, string enumerationName) {
            // Invoke serializes the array by position against this method's parameters, so the
            // order credentials, then enumerationName, must stay in step with the signature. The
            // call blocks until the reply arrives. A SOAP fault from the server comes back as a
            // thrown SoapException.
            object[] results = this.Invoke("EnumerationGetItems", new object[] {
                        credentials,
                        enumerationName});
            // The operation has no out or ref parameters, so the reply carries one return value at
            // index 0. It is cast to the declared result type.
            return ((EnumerationGetItemsResult)(results[0]));
        }
        
        /// <remarks/>
        public void EnumerationGetItemsAsync(ApiCredentials credentials, string enumerationName) {
            // This overload passes null as the user state, so a handler for the completion event
            // cannot tell this call apart from other calls by its state.
            this.EnumerationGetItemsAsync(credentials, enumerationName, null);
        }
        
        /// <remarks/>
        public void EnumerationGetItemsAsync(ApiCredentials credentials, string enumerationName, object userState) {
            // The same lazy pattern applies here: the first call to either
            // EnumerationGetItemsAsync overload creates the delegate, and every later call reuses
            // it.
            if ((this.EnumerationGetItemsOperationCompleted == null)) {
                this.EnumerationGetItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerationGetItemsOperationCompleted);
            }
            // The array is built in the same order as in the synchronous method. Both paths are
            // mapped by the base class to the same SOAP method, so the two must agree.
            this.InvokeAsync("EnumerationGetItems", new object[] {
                        credentials,
                        enumerationName}, this.EnumerationGetItemsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises EnumerationGetItemsCompleted with the typed event args built from the raw
        /// completion data. Nothing is raised when no handler is attached.
        /// </summary>
        private void OnEnumerationGetItemsOperationCompleted(object arg) {
            if ((this.EnumerationGetItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are forwarded unchanged, and the typed
                // event args decide how the result is exposed.
                this.EnumerationGetItemsCompleted(this, new EnumerationGetItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/EntityTypeGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EntityTypeGetResult EntityTypeGet(ApiCredentials credentials, System.Guid id) {
            // The Guid is a value type, so it is boxed into the object array and written as the
            // element content of the id parameter in the request.
            object[] results = this.Invoke("EntityTypeGet", new object[] {
                        credentials,
                        id});
            // A null entry casts to null without error, so the returned reference can be null when
            // the reply holds no result element.
            return ((EntityTypeGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void EntityTypeGetAsync(ApiCredentials credentials, System.Guid id) {
            // This overload forwards to the three-argument version with a null user state.
            this.EntityTypeGetAsync(credentials, id, null);
        }
        
        /// <remarks/>
        public void EntityTypeGetAsync(ApiCredentials credentials, System.Guid id, object userState) {
            // Each operation has its own callback field, so completions of EntityTypeGet are never
            // routed to another operation's handler.
            if ((this.EntityTypeGetOperationCompleted == null)) {
                this.EntityTypeGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEntityTypeGetOperationCompleted);
            }
            // The identifier is sent as the second wrapped element, after the credentials, as in
            // the synchronous call.
            this.InvokeAsync("EntityTypeGet", new object[] {
                        credentials,
                        id}, this.EntityTypeGetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the raw completion data into EntityTypeGetCompletedEventArgs so that
        /// subscribers receive the result type for this operation.
        /// </summary>
        private void OnEntityTypeGetOperationCompleted(object arg) {
            if ((this.EntityTypeGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EntityTypeGetCompleted(this, new EntityTypeGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/EntityTypeGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EntityTypeGetAllResult EntityTypeGetAll(ApiCredentials credentials) {
            // This operation takes only the credentials, so the argument array has a single
            // element.
            object[] results = this.Invoke("EntityTypeGetAll", new object[] {
                        credentials});
            // The collection or wrapper returned by the server is whatever the result type
            // deserializes to. It is cast here without any filtering.
            return ((EntityTypeGetAllResult)(results[0]));
        }
        
        /// <remarks/>
        public void EntityTypeGetAllAsync(ApiCredentials credentials) {
            // This overload forwards with a null user state.
            this.EntityTypeGetAllAsync(credentials, null);
        }
        
        /// <remarks/>
        public void EntityTypeGetAllAsync(ApiCredentials credentials, object userState) {
            // The delegate is created on the first asynchronous call and reused after that.
            if ((this.EntityTypeGetAllOperationCompleted == null)) {
                this.EntityTypeGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEntityTypeGetAllOperationCompleted);
            }
            // The one-element array matches the single parameter of the synchronous
            // EntityTypeGetAll method.
            this.InvokeAsync("EntityTypeGetAll", new object[] {
                        credentials}, this.EntityTypeGetAllOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises EntityTypeGetAllCompleted on the captured context, and only when a handler is
        /// attached.
        /// </summary>
        private void OnEntityTypeGetAllOperationCompleted(object arg) {
            if ((this.EntityTypeGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EntityTypeGetAllCompleted(this, new EntityTypeGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/WorkflowGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WorkflowGetResult WorkflowGet(ApiCredentials credentials, System.Guid id) {
            // The workflow identifier follows the credentials. Swapping the two in the array would
            // send the wrong value under each element name, because serialization is positional.
            object[] results = this.Invoke("WorkflowGet", new object[] {
                        credentials,
                        id});
            // The first entry of results is the single return value, cast to WorkflowGetResult.
            return ((WorkflowGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void WorkflowGetAsync(ApiCredentials credentials, System.Guid id) {
            // This overload forwards to the overload that takes a user state, passing null.
            this.WorkflowGetAsync(credentials, id, null);
        }
        
        /// <remarks/>
        public void WorkflowGetAsync(ApiCredentials credentials, System.Guid id, object userState) {
            // The delegate is initialised lazily and kept for reuse by later WorkflowGetAsync
            // calls.
            if ((this.WorkflowGetOperationCompleted == null)) {
                this.WorkflowGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkflowGetOperationCompleted);
            }
            // The string operation name must match the method name WorkflowGet exactly, or the
            // base class cannot find the SOAP metadata for this call.
            this.InvokeAsync("WorkflowGet", new object[] {
                        credentials,
                        id}, this.WorkflowGetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome of WorkflowGet, whether it succeeded, failed or was cancelled, to
        /// WorkflowGetCompleted subscribers.
        /// </summary>
        private void OnWorkflowGetOperationCompleted(object arg) {
            if ((this.WorkflowGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WorkflowGetCompleted(this, new WorkflowGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/WorkflowGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WorkflowGetAllResult WorkflowGetAll(ApiCredentials credentials) {
            // Only the credentials are sent, so the server decides which workflows come back.
            object[] results = this.Invoke("WorkflowGetAll", new object[] {
                        credentials});
            // The cast assumes the deserializer produced a WorkflowGetAllResult at index 0, which
            // the SOAP method metadata on this method determines.
            return ((WorkflowGetAllResult)(results[0]));
        }
        
        /// <remarks/>
        public void WorkflowGetAllAsync(ApiCredentials credentials) {
            // This overload forwards with a null user state.
            this.WorkflowGetAllAsync(credentials, null);
        }
        
        /// <remarks/>
        public void WorkflowGetAllAsync(ApiCredentials credentials, object userState) {
            // The delegate is created on first use and kept for later calls.
            if ((this.WorkflowGetAllOperationCompleted == null)) {
                this.WorkflowGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkflowGetAllOperationCompleted);
            }
            // Same single-element argument array as the synchronous call.
            this.InvokeAsync("WorkflowGetAll", new object[] {
                        credentials}, this.WorkflowGetAllOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the raw completion arguments in WorkflowGetAllCompletedEventArgs before raising
        /// the event.
        /// </summary>
        private void OnWorkflowGetAllOperationCompleted(object arg) {
            if ((this.WorkflowGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WorkflowGetAllCompleted(this, new WorkflowGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/WorkflowStepGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WorkflowStepGetResult WorkflowStepGet(ApiCredentials credentials, System.Guid id) {
            // Sends a single identifier together with the credentials, in the same shape as
            // WorkflowGet, but for a different SOAP method.
            object[] results = this.Invoke("WorkflowStepGet", new object[] {
                        credentials,
                        id});
            // Returns the deserialized step result, or null when the reply carried none.
            return ((WorkflowStepGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void WorkflowStepGetAsync(ApiCredentials credentials, System.Guid id) {
            // This overload forwards with a null user state.
            this.WorkflowStepGetAsync(credentials, id, null);
        }
        
        /// <remarks/>
        public void WorkflowStepGetAsync(ApiCredentials credentials, System.Guid id, object userState) {
            // A separate callback field keeps step completions apart from workflow completions.
            if ((this.WorkflowStepGetOperationCompleted == null)) {
                this.WorkflowStepGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkflowStepGetOperationCompleted);
            }
            // The same identifier and credentials order is used in the asynchronous path.
            this.InvokeAsync("WorkflowStepGet", new object[] {
                        credentials,
                        id}, this.WorkflowStepGetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises WorkflowStepGetCompleted when a handler is attached and discards the outcome
        /// otherwise.
        /// </summary>
        private void OnWorkflowStepGetOperationCompleted(object arg) {
            if ((this.WorkflowStepGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WorkflowStepGetCompleted(this, new WorkflowStepGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/WorkflowStepGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WorkflowStepGetAllResult WorkflowStepGetAll(ApiCredentials credentials, System.Guid workflowId) {
            // Here the Guid parameter is named workflowId, and its name becomes the request
            // element name, so renaming the parameter changes the message sent.
            object[] results = this.Invoke("WorkflowStepGetAll", new object[] {
                        credentials,
                        workflowId});
            // The single return value at index 0 is cast to WorkflowStepGetAllResult.
            return ((WorkflowStepGetAllResult)(results[0]));
        }
        
        /// <remarks/>
        public void WorkflowStepGetAllAsync(ApiCredentials credentials, System.Guid workflowId) {
            // This overload forwards with a null user state.
            this.WorkflowStepGetAllAsync(credentials, workflowId, null);
        }
        
        /// <remarks/>
        public void WorkflowStepGetAllAsync(ApiCredentials credentials, System.Guid workflowId, object userState) {
            // The delegate is created on first use and reused for later WorkflowStepGetAllAsync
            // calls.
            if ((this.WorkflowStepGetAllOperationCompleted == null)) {
                this.WorkflowStepGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkflowStepGetAllOperationCompleted);
            }
            // The argument order is credentials then workflowId, matching the synchronous
            // signature.
            this.InvokeAsync("WorkflowStepGetAll", new object[] {
                        credentials,
                        workflowId}, this.WorkflowStepGetAllOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the completion data of WorkflowStepGetAll to its typed event.
        /// </summary>
        private void OnWorkflowStepGetAllOperationCompleted(object arg) {
            if ((this.WorkflowStepGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WorkflowStepGetAllCompleted(this, new WorkflowStepGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/WorkflowGetQueues", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WorkflowGetQueuesResult WorkflowGetQueues(ApiCredentials credentials, System.Guid workflowId) {
            // Takes the same workflowId parameter shape as WorkflowStepGetAll but targets the
            // WorkflowGetQueues SOAP action.
            object[] results = this.Invoke("WorkflowGetQueues", new object[] {
                        credentials,
                        workflowId});
            // The cast expects the WorkflowGetQueues result type at the first position of results.
            return ((WorkflowGetQueuesResult)(results[0]));
        }
        
        /// <remarks/>
        public void WorkflowGetQueuesAsync(ApiCredentials credentials, System.Guid workflowId) {
            // This overload forwards with a null user state.
            this.WorkflowGetQueuesAsync(credentials, workflowId, null);
        }
        
        /// <remarks/>
        public void WorkflowGetQueuesAsync(ApiCredentials credentials, System.Guid workflowId, object userState) {
            // The delegate is initialised once and reused.
            if ((this.WorkflowGetQueuesOperationCompleted == null)) {
                this.WorkflowGetQueuesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkflowGetQueuesOperationCompleted);
            }
            // The argument array mirrors the synchronous call element by element.
            this.InvokeAsync("WorkflowGetQueues", new object[] {
                        credentials,
                        workflowId}, this.WorkflowGetQueuesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises WorkflowGetQueuesCompleted with the typed event args, and only when a handler is
        /// attached.
        /// </summary>
        private void OnWorkflowGetQueuesOperationCompleted(object arg) {
            if ((this.WorkflowGetQueuesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WorkflowGetQueuesCompleted(this, new WorkflowGetQueuesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/FieldGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FieldGetResult FieldGet(ApiCredentials credentials, System.Guid fieldId) {
            // Requests a single field definition by its Guid. The parameter name fieldId is the
            // element name in the wrapped request.
            object[] results = this.Invoke("FieldGet", new object[] {
                        credentials,
                        fieldId});
            // The single return value is cast to FieldGetResult.
            return ((FieldGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void FieldGetAsync(ApiCredentials credentials, System.Guid fieldId) {
            // This overload forwards with a null user state.
            this.FieldGetAsync(credentials, fieldId, null);
        }
        
        /// <remarks/>
        public void FieldGetAsync(ApiCredentials credentials, System.Guid fieldId, object userState) {
            // The delegate is created on the first asynchronous call.
            if ((this.FieldGetOperationCompleted == null)) {
                this.FieldGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFieldGetOperationCompleted);
            }
            // Same two-element array as the synchronous FieldGet.
            this.InvokeAsync("FieldGet", new object[] {
                        credentials,
                        fieldId}, this.FieldGetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the completion data of FieldGet to FieldGetCompleted subscribers.
        /// </summary>
        private void OnFieldGetOperationCompleted(object arg) {
            if ((this.FieldGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FieldGetCompleted(this, new FieldGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/EntityTypeGetFields", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EntityTypeGetFieldsResult EntityTypeGetFields(ApiCredentials credentials, System.Guid entityTypeId) {
            // Sends the entity type identifier under the element name entityTypeId, after the
            // credentials.
            object[] results = this.Invoke("EntityTypeGetFields", new object[] {
                        credentials,
                        entityTypeId});
            // Index 0 holds the deserialized field list result for the entity type.
            return ((EntityTypeGetFieldsResult)(results[0]));
        }
        
        /// <remarks/>
        public void EntityTypeGetFieldsAsync(ApiCredentials credentials, System.Guid entityTypeId) {
            // This overload forwards with a null user state.
            this.EntityTypeGetFieldsAsync(credentials, entityTypeId, null);
        }
        
        /// <remarks/>
        public void EntityTypeGetFieldsAsync(ApiCredentials credentials, System.Guid entityTypeId, object userState) {
            // The delegate is created once and kept in its field.
            if ((this.EntityTypeGetFieldsOperationCompleted == null)) {
                this.EntityTypeGetFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEntityTypeGetFieldsOperationCompleted);
            }
            // The order matches the synchronous EntityTypeGetFields signature.
            this.InvokeAsync("EntityTypeGetFields", new object[] {
                        credentials,
                        entityTypeId}, this.EntityTypeGetFieldsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion data of EntityTypeGetFields in its typed event args and raises the
        /// event.
        /// </summary>
        private void OnEntityTypeGetFieldsOperationCompleted(object arg) {
            if ((this.EntityTypeGetFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EntityTypeGetFieldsCompleted(this, new EntityTypeGetFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityGetFields", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityGetFieldsResult ActivityGetFields(ApiCredentials credentials, System.Guid workflowId) {
            // This method takes a workflowId even though it returns activity fields. The element
            // name sent is workflowId, exactly as the parameter is named.
            object[] results = this.Invoke("ActivityGetFields", new object[] {
                        credentials,
                        workflowId});
            // The single return value is cast to ActivityGetFieldsResult.
            return ((ActivityGetFieldsResult)(results[0]));
        }
        
        /// <remarks/>
        public void ActivityGetFieldsAsync(ApiCredentials credentials, System.Guid workflowId) {
            // This overload forwards with a null user state.
            this.ActivityGetFieldsAsync(credentials, workflowId, null);
        }
        
        /// <remarks/>
        public void ActivityGetFieldsAsync(ApiCredentials credentials, System.Guid workflowId, object userState) {
            // The callback field for this operation is created on first use.
            if ((this.ActivityGetFieldsOperationCompleted == null)) {
                this.ActivityGetFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityGetFieldsOperationCompleted);
            }
            // Same credentials and workflowId order as the synchronous call.
            this.InvokeAsync("ActivityGetFields", new object[] {
                        credentials,
                        workflowId}, this.ActivityGetFieldsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ActivityGetFieldsCompleted when a handler is attached.
        /// </summary>
        private void OnActivityGetFieldsOperationCompleted(object arg) {
            if ((this.ActivityGetFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityGetFieldsCompleted(this, new ActivityGetFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipGetFields", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipGetFieldsResult RelationshipGetFields(ApiCredentials credentials, System.Guid relationshipEntityTypeId) {
            // Sends the identifier under the element name relationshipEntityTypeId. This operation
            // differs from RelationGetFields below, which takes an enum value and not a Guid.
            object[] results = this.Invoke("RelationshipGetFields", new object[] {
                        credentials,
                        relationshipEntityTypeId});
            // The single return value is cast to RelationshipGetFieldsResult.
            return ((RelationshipGetFieldsResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationshipGetFieldsAsync(ApiCredentials credentials, System.Guid relationshipEntityTypeId) {
            // This overload forwards with a null user state.
            this.RelationshipGetFieldsAsync(credentials, relationshipEntityTypeId, null);
        }
        
        /// <remarks/>
        public void RelationshipGetFieldsAsync(ApiCredentials credentials, System.Guid relationshipEntityTypeId, object userState) {
            // The delegate is created on first use and reused afterwards.
            if ((this.RelationshipGetFieldsOperationCompleted == null)) {
                this.RelationshipGetFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipGetFieldsOperationCompleted);
            }
            // The argument order matches the synchronous RelationshipGetFields signature.
            this.InvokeAsync("RelationshipGetFields", new object[] {
                        credentials,
                        relationshipEntityTypeId}, this.RelationshipGetFieldsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome of RelationshipGetFields to its typed event.
        /// </summary>
        private void OnRelationshipGetFieldsOperationCompleted(object arg) {
            if ((this.RelationshipGetFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipGetFieldsCompleted(this, new RelationshipGetFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetFields", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetFieldsResult RelationGetFields(ApiCredentials credentials, BaseRelationType baseRelationType) {
            // BaseRelationType is an enum, so the serializer writes it as the XML name of its
            // member, not as its numeric value.
            object[] results = this.Invoke("RelationGetFields", new object[] {
                        credentials,
                        baseRelationType});
            // The single return value is cast to RelationGetFieldsResult.
            return ((RelationGetFieldsResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationGetFieldsAsync(ApiCredentials credentials, BaseRelationType baseRelationType) {
            // This overload forwards with a null user state.
            this.RelationGetFieldsAsync(credentials, baseRelationType, null);
        }
        
        /// <remarks/>
        public void RelationGetFieldsAsync(ApiCredentials credentials, BaseRelationType baseRelationType, object userState) {
            // The delegate is created once per proxy instance on the first call.
            if ((this.RelationGetFieldsOperationCompleted == null)) {
                this.RelationGetFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetFieldsOperationCompleted);
            }
            // The enum value is boxed into the array in second position, after the credentials.
            this.InvokeAsync("RelationGetFields", new object[] {
                        credentials,
                        baseRelationType}, this.RelationGetFieldsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises RelationGetFieldsCompleted with the typed event args when subscribed.
        /// </summary>
        private void OnRelationGetFieldsOperationCompleted(object arg) {
            if ((this.RelationGetFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetFieldsCompleted(this, new RelationGetFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/UserGetDatabases", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserGetDatabasesResult UserGetDatabases(ApiCredentials credentials) {
            // Sends only the credentials. The server determines which databases are listed for
            // them.
            object[] results = this.Invoke("UserGetDatabases", new object[] {
                        credentials});
            // The single return value is cast to UserGetDatabasesResult.
            return ((UserGetDatabasesResult)(results[0]));
        }
        
        /// <remarks/>
        public void UserGetDatabasesAsync(ApiCredentials credentials) {
            // This overload forwards with a null user state.
            this.UserGetDatabasesAsync(credentials, null);
        }
        
        /// <remarks/>
        public void UserGetDatabasesAsync(ApiCredentials credentials, object userState) {
            // The callback for this operation is created lazily.
            if ((this.UserGetDatabasesOperationCompleted == null)) {
                this.UserGetDatabasesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUserGetDatabasesOperationCompleted);
            }
            // The one-element array matches the synchronous signature.
            this.InvokeAsync("UserGetDatabases", new object[] {
                        credentials}, this.UserGetDatabasesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the completion data of UserGetDatabases to its typed event.
        /// </summary>
        private void OnUserGetDatabasesOperationCompleted(object arg) {
            if ((this.UserGetDatabasesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UserGetDatabasesCompleted(this, new UserGetDatabasesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/UsersGetActive", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UsersGetActiveResult UsersGetActive(ApiCredentials credentials, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeImages) {
            // Because of IsNullable=true on the parameter, a null includeImages is written as an
            // element marked xsi:nil and is not left out. A value of true or false is written as
            // that boolean.
            object[] results = this.Invoke("UsersGetActive", new object[] {
                        credentials,
                        includeImages});
            // The single return value is cast to UsersGetActiveResult.
            return ((UsersGetActiveResult)(results[0]));
        }
        
        /// <remarks/>
        public void UsersGetActiveAsync(ApiCredentials credentials, System.Nullable<bool> includeImages) {
            // This overload forwards with a null user state. The includeImages argument, null or
            // not, passes through unchanged.
            this.UsersGetActiveAsync(credentials, includeImages, null);
        }
        
        /// <remarks/>
        public void UsersGetActiveAsync(ApiCredentials credentials, System.Nullable<bool> includeImages, object userState) {
            // The delegate is created on the first asynchronous call.
            if ((this.UsersGetActiveOperationCompleted == null)) {
                this.UsersGetActiveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUsersGetActiveOperationCompleted);
            }
            // The nullable value goes into the array as is: null when it has no value, otherwise a
            // boxed bool. Serialization then follows the attribute on the synchronous method's
            // parameter.
            this.InvokeAsync("UsersGetActive", new object[] {
                        credentials,
                        includeImages}, this.UsersGetActiveOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UsersGetActiveCompleted with the typed event args when a handler is attached.
        /// </summary>
        private void OnUsersGetActiveOperationCompleted(object arg) {
            if ((this.UsersGetActiveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UsersGetActiveCompleted(this, new UsersGetActiveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/UsersGetRoles", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UsersGetRolesResult UsersGetRoles(ApiCredentials credentials, System.Guid userId) {
            // Sends the user's Guid after the credentials, under the element name userId.
            object[] results = this.Invoke("UsersGetRoles", new object[] {
                        credentials,
                        userId});
            // The single return value is cast to UsersGetRolesResult.
            return ((UsersGetRolesResult)(results[0]));
        }
        
        /// <remarks/>
        public void UsersGetRolesAsync(ApiCredentials credentials, System.Guid userId) {
            // This overload forwards with a null user state.
            this.UsersGetRolesAsync(credentials, userId, null);
        }
        
        /// <remarks/>
        public void UsersGetRolesAsync(ApiCredentials credentials, System.Guid userId, object userState) {
            // The callback field is created on first use and then reused.
            if ((this.UsersGetRolesOperationCompleted == null)) {
                this.UsersGetRolesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUsersGetRolesOperationCompleted);
            }
            // Same two-element order as the synchronous UsersGetRoles.
            this.InvokeAsync("UsersGetRoles", new object[] {
                        credentials,
                        userId}, this.UsersGetRolesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome of UsersGetRoles to its typed event.
        /// </summary>
        private void OnUsersGetRolesOperationCompleted(object arg) {
            if ((this.UsersGetRolesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UsersGetRolesCompleted(this, new UsersGetRolesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/UsersGetLanguage", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UsersGetLanguageResult UsersGetLanguage(ApiCredentials credentials, System.Guid userId) {
            // This is a read of the user's language. The matching write is UsersSetLanguage below,
            // which adds a culture code parameter.
            object[] results = this.Invoke("UsersGetLanguage", new object[] {
                        credentials,
                        userId});
            // The single return value is cast to UsersGetLanguageResult.
            return ((UsersGetLanguageResult)(results[0]));
        }
        
        /// <remarks/>
        public void UsersGetLanguageAsync(ApiCredentials credentials, System.Guid userId) {
            // This overload forwards with a null user state.
            this.UsersGetLanguageAsync(credentials, userId, null);
        }
        
        /// <remarks/>
        public void UsersGetLanguageAsync(ApiCredentials credentials, System.Guid userId, object userState) {
            // The delegate is created once and kept for reuse.
            if ((this.UsersGetLanguageOperationCompleted == null)) {
                this.UsersGetLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUsersGetLanguageOperationCompleted);
            }
            // The argument order matches the synchronous UsersGetLanguage signature.
            this.InvokeAsync("UsersGetLanguage", new object[] {
                        credentials,
                        userId}, this.UsersGetLanguageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UsersGetLanguageCompleted with the typed event args when subscribed.
        /// </summary>
        private void OnUsersGetLanguageOperationCompleted(object arg) {
            if ((this.UsersGetLanguageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UsersGetLanguageCompleted(this, new UsersGetLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/UsersSetLanguage", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UsersSetLanguageResult UsersSetLanguage(ApiCredentials credentials, System.Guid userId, string cultureCode) {
            // Sends three wrapped elements in order: credentials, userId, cultureCode. A null
            // cultureCode string is omitted from the request, because no IsNullable setting is
            // given for it.
            object[] results = this.Invoke("UsersSetLanguage", new object[] {
                        credentials,
                        userId,
                        cultureCode});
            // The single return value is cast to UsersSetLanguageResult, which is how the server
            // reports the outcome of the change.
            return ((UsersSetLanguageResult)(results[0]));
        }
        
        /// <remarks/>
        public void UsersSetLanguageAsync(ApiCredentials credentials, System.Guid userId, string cultureCode) {
            // This overload forwards with a null user state. The three arguments keep their order.
            this.UsersSetLanguageAsync(credentials, userId, cultureCode, null);
        }
        
        /// <remarks/>
        public void UsersSetLanguageAsync(ApiCredentials credentials, System.Guid userId, string cultureCode, object userState) {
            // The callback field for this operation is created lazily.
            if ((this.UsersSetLanguageOperationCompleted == null)) {
                this.UsersSetLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUsersSetLanguageOperationCompleted);
            }
            // The three-element array must match the synchronous signature position for position.
            this.InvokeAsync("UsersSetLanguage", new object[] {
                        credentials,
                        userId,
                        cultureCode}, this.UsersSetLanguageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome of UsersSetLanguage, including any error, to its typed event.
        /// </summary>
        private void OnUsersSetLanguageOperationCompleted(object arg) {
            if ((this.UsersSetLanguageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UsersSetLanguageCompleted(this, new UsersSetLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/LanguageGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LanguageGetAllResult LanguageGetAll(System.Guid apiKey) {
            // Unlike the other operations here, this one takes only a Guid apiKey and no
            // ApiCredentials object, so it is sent as the single wrapped element apiKey.
            object[] results = this.Invoke("LanguageGetAll", new object[] {
                        apiKey});
            // The single return value is cast to LanguageGetAllResult.
            return ((LanguageGetAllResult)(results[0]));
        }
        
        /// <remarks/>
        public void LanguageGetAllAsync(System.Guid apiKey) {
            // This overload forwards with a null user state.
            this.LanguageGetAllAsync(apiKey, null);
        }
        
        /// <remarks/>
        public void LanguageGetAllAsync(System.Guid apiKey, object userState) {
            // The delegate for this operation is created on the first asynchronous call and stored
            // for later calls.
            if ((this.LanguageGetAllOperationCompleted == null)) {
                this.LanguageGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLanguageGetAllOperationCompleted);
            }
            // The one-element array carries only the apiKey, matching the synchronous
            // LanguageGetAll signature.
            this.InvokeAsync("LanguageGetAll", new object[] {
                        apiKey}, this.LanguageGetAllOperationCompleted, userState);
        }
    }
}
