/*
 * Exposes write and update operations of a remote SOAP service as client methods on PerfectView,
 * covering activities, relations, relationships and product groups. Each operation comes in the
 * same four parts: a blocking method that calls Invoke and casts the first returned element to the
 * typed result, a short Async overload that passes a null userState, a full Async overload that
 * starts InvokeAsync with a SendOrPostCallback created lazily and kept in a field, and a private
 * handler that wraps the framework's InvokeCompletedEventArgs in an operation-specific args object
 * and raises the matching Completed event. The operation name string, the SOAP attribute and the
 * order of the parameter array must stay in step with each method's signature, because the
 * framework builds the request from them.
 */
namespace Addins.PerfectViewService
{
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Runs when an asynchronous ActivityCreate call ends. InvokeAsync hands it an
        /// InvokeCompletedEventArgs typed as object, which is why it is cast before use. With no
        /// subscriber attached to ActivityCreateCompleted, the outcome is dropped without notice,
        /// and that includes any error.
        /// </summary>
        private void OnActivityCreateOperationCompleted(object arg) {
            // The subscriber test comes before the cast and the allocation, so an unobserved call
            // costs nothing further here.
            if ((this.ActivityCreateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the raw Results array together with Error, Cancelled and the caller's
                // UserState, in that order. The handler learns of failures through Error rather
                // than through an exception thrown on this thread, so it must check Error and
                // Cancelled before touching the result.
                this.ActivityCreateCompleted(this, new ActivityCreateCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// The first attribute argument is sent as the SOAPAction header. Literal use with the
        /// Wrapped style makes the request body a single element named after the operation in
        /// RequestNamespace, holding one child element per parameter as serialized by
        /// XmlSerializer. Renaming a C# parameter therefore renames the XML element the service
        /// receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityUpdate", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityUpdateResult ActivityUpdate(ApiCredentials credentials, System.Guid activityId, PvActivityFollowUpData followUp, PvFieldValueData[] fieldValues) {
            // Invoke looks up this method's SOAP metadata by the name string, so the string must
            // match the method name exactly. Array elements are bound to parameters by position,
            // so their order must follow the signature. The call blocks until the response
            // arrives, and a SOAP fault from the service is raised as a SoapException.
            object[] results = this.Invoke("ActivityUpdate", new object[] {
                        credentials,
                        activityId,
                        followUp,
                        fieldValues});
            // Index 0 holds the return value. Any out or ref parameters would follow it, and this
            // operation has none. A response of another type makes this cast throw
            // InvalidCastException.
            return ((ActivityUpdateResult)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so the result arrives only through ActivityUpdateCompleted, and
        /// handlers cannot tell concurrent calls apart by state.
        /// </summary>
        public void ActivityUpdateAsync(ApiCredentials credentials, System.Guid activityId, PvActivityFollowUpData followUp, PvFieldValueData[] fieldValues) {
            this.ActivityUpdateAsync(credentials, activityId, followUp, fieldValues, null);
        }

        /// <summary>
        /// userState is never inspected here. It travels with the call and comes back as UserState
        /// in the completed args, which lets one handler match each response to the ActivityUpdate
        /// request that started it.
        /// </summary>
        public void ActivityUpdateAsync(ApiCredentials credentials, System.Guid activityId, PvActivityFollowUpData followUp, PvFieldValueData[] fieldValues, object userState) {
            // The callback delegate is built on the first asynchronous call and stored in a field.
            // Every later ActivityUpdateAsync call reuses that instance instead of allocating a
            // new delegate per request.
            if ((this.ActivityUpdateOperationCompleted == null)) {
                this.ActivityUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityUpdateOperationCompleted);
            }
            // InvokeAsync returns at once. When the exchange ends, the stored callback is posted
            // through the synchronization context captured when the call started, so in a UI
            // application the Completed handler runs on that starting thread rather than on a
            // network thread.
            this.InvokeAsync("ActivityUpdate", new object[] {
                        credentials,
                        activityId,
                        followUp,
                        fieldValues}, this.ActivityUpdateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for ActivityUpdate. Its shape matches every other handler in this
        /// class; only the event raised and the args type built differ.
        /// </summary>
        private void OnActivityUpdateOperationCompleted(object arg) {
            if ((this.ActivityUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Results array is handed over as is; unpacking the ActivityUpdateResult from
                // it is left to the args type.
                this.ActivityUpdateCompleted(this, new ActivityUpdateCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Four Guid parameters follow the credentials. Guid is a value type, so none of them can
        /// be null, and each one is always written into the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityFlow", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityFlowResult ActivityFlow(ApiCredentials credentials, System.Guid activityId, System.Guid transitionId, System.Guid userId, System.Guid queueId) {
            // Elements one to four are activityId, transitionId, userId and queueId, in that
            // order. Because all four are Guids, swapping two of them would still compile and
            // still be sent, so the position in this array is the only safeguard.
            object[] results = this.Invoke("ActivityFlow", new object[] {
                        credentials,
                        activityId,
                        transitionId,
                        userId,
                        queueId});
            // ActivityFlow has no out parameters either, so the typed result is again the only
            // element read.
            return ((ActivityFlowResult)(results[0]));
        }
        
        public void ActivityFlowAsync(ApiCredentials credentials, System.Guid activityId, System.Guid transitionId, System.Guid userId, System.Guid queueId) {
            this.ActivityFlowAsync(credentials, activityId, transitionId, userId, queueId, null);
        }

        /// <summary>
        /// The same positional care applies here: the InvokeAsync array below must list the four
        /// Guids in signature order, or the wrong ids reach the service with no compile-time error.
        /// </summary>
        public void ActivityFlowAsync(ApiCredentials credentials, System.Guid activityId, System.Guid transitionId, System.Guid userId, System.Guid queueId, object userState) {
            // The callback field for ActivityFlow is independent of the other operations' fields.
            // Starting one kind of call never creates or replaces the callback for another.
            if ((this.ActivityFlowOperationCompleted == null)) {
                this.ActivityFlowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityFlowOperationCompleted);
            }
            this.InvokeAsync("ActivityFlow", new object[] {
                        credentials,
                        activityId,
                        transitionId,
                        userId,
                        queueId}, this.ActivityFlowOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ActivityFlowCompleted for every finished ActivityFlowAsync call that has a
        /// subscriber, whether the call succeeded, failed or was cancelled.
        /// </summary>
        private void OnActivityFlowOperationCompleted(object arg) {
            if ((this.ActivityFlowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityFlowCompleted(this, new ActivityFlowCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Shortest request in the activity group: the element wraps only the credentials and the
        /// activity id.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityClose", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityCloseResult ActivityClose(ApiCredentials credentials, System.Guid activityId) {
            // Two elements, credentials then activityId, match the two parameters of
            // ActivityClose.
            object[] results = this.Invoke("ActivityClose", new object[] {
                        credentials,
                        activityId});
            return ((ActivityCloseResult)(results[0]));
        }
        
        public void ActivityCloseAsync(ApiCredentials credentials, System.Guid activityId) {
            this.ActivityCloseAsync(credentials, activityId, null);
        }

        /// <summary>
        /// A second ActivityCloseAsync may be started before the first completes. Each completion
        /// raises ActivityCloseCompleted separately, and its UserState identifies which call
        /// finished.
        /// </summary>
        public void ActivityCloseAsync(ApiCredentials credentials, System.Guid activityId, object userState) {
            if ((this.ActivityCloseOperationCompleted == null)) {
                this.ActivityCloseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityCloseOperationCompleted);
            }
            this.InvokeAsync("ActivityClose", new object[] {
                        credentials,
                        activityId}, this.ActivityCloseOperationCompleted, userState);
        }
        
        /// <summary>
        /// If the service faulted, Results is not meant to be read; the args object receives it
        /// anyway, along with the Error that explains the failure.
        /// </summary>
        private void OnActivityCloseOperationCompleted(object arg) {
            if ((this.ActivityCloseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityCloseCompleted(this, new ActivityCloseCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// The file content is a plain string that the caller must already have base64-encoded, for
        /// example with Convert.ToBase64String on the file bytes. No encoding happens here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityAddAttachment", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityAddAttachmentResult ActivityAddAttachment(ApiCredentials credentials, System.Guid activityId, string fileName, string base64EncodedFile) {
            // fileName and base64EncodedFile go out as two separate string elements after
            // activityId. The whole encoded file sits in one request body, so its size is bounded
            // only by what the transport and the service accept.
            object[] results = this.Invoke("ActivityAddAttachment", new object[] {
                        credentials,
                        activityId,
                        fileName,
                        base64EncodedFile});
            return ((ActivityAddAttachmentResult)(results[0]));
        }
        
        public void ActivityAddAttachmentAsync(ApiCredentials credentials, System.Guid activityId, string fileName, string base64EncodedFile) {
            this.ActivityAddAttachmentAsync(credentials, activityId, fileName, base64EncodedFile, null);
        }

        /// <summary>
        /// Large attachments make this call long-running. Using the asynchronous form keeps the
        /// calling thread free while the encoded body is sent.
        /// </summary>
        public void ActivityAddAttachmentAsync(ApiCredentials credentials, System.Guid activityId, string fileName, string base64EncodedFile, object userState) {
            if ((this.ActivityAddAttachmentOperationCompleted == null)) {
                this.ActivityAddAttachmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityAddAttachmentOperationCompleted);
            }
            this.InvokeAsync("ActivityAddAttachment", new object[] {
                        credentials,
                        activityId,
                        fileName,
                        base64EncodedFile}, this.ActivityAddAttachmentOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ActivityAddAttachmentCompleted. Its args carry the caller's UserState, which is
        /// useful for knowing which file's upload finished when several are in flight.
        /// </summary>
        private void OnActivityAddAttachmentOperationCompleted(object arg) {
            if ((this.ActivityAddAttachmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityAddAttachmentCompleted(this, new ActivityAddAttachmentCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Both the owning activity and the attachment are identified in the request. The wrapper
        /// passes both on and checks neither.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityDeleteAttachment", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityDeleteAttachmentResult ActivityDeleteAttachment(ApiCredentials credentials, System.Guid activityId, System.Guid attachmentId) {
            // Order is credentials, activityId, attachmentId. Both ids are Guids, so swapping them
            // compiles without complaint.
            object[] results = this.Invoke("ActivityDeleteAttachment", new object[] {
                        credentials,
                        activityId,
                        attachmentId});
            return ((ActivityDeleteAttachmentResult)(results[0]));
        }
        
        public void ActivityDeleteAttachmentAsync(ApiCredentials credentials, System.Guid activityId, System.Guid attachmentId) {
            this.ActivityDeleteAttachmentAsync(credentials, activityId, attachmentId, null);
        }

        /// <summary>
        /// Follows the same lazy-callback and InvokeAsync sequence as the other operations. The
        /// field must be assigned before InvokeAsync is called, because the field's value is what
        /// InvokeAsync receives as the callback.
        /// </summary>
        public void ActivityDeleteAttachmentAsync(ApiCredentials credentials, System.Guid activityId, System.Guid attachmentId, object userState) {
            if ((this.ActivityDeleteAttachmentOperationCompleted == null)) {
                this.ActivityDeleteAttachmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityDeleteAttachmentOperationCompleted);
            }
            this.InvokeAsync("ActivityDeleteAttachment", new object[] {
                        credentials,
                        activityId,
                        attachmentId}, this.ActivityDeleteAttachmentOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for ActivityDeleteAttachment. When no handler is subscribed, a failed
        /// deletion goes unreported.
        /// </summary>
        private void OnActivityDeleteAttachmentOperationCompleted(object arg) {
            if ((this.ActivityDeleteAttachmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityDeleteAttachmentCompleted(this, new ActivityDeleteAttachmentCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// The note body is sent as element content. XmlSerializer escapes characters such as &lt;
        /// and &amp; in it, so the caller passes raw text, not pre-escaped XML.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityAddNote", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityAddNoteResult ActivityAddNote(ApiCredentials credentials, System.Guid activityId, string text) {
            // Three elements: credentials, activityId, then the note text.
            object[] results = this.Invoke("ActivityAddNote", new object[] {
                        credentials,
                        activityId,
                        text});
            return ((ActivityAddNoteResult)(results[0]));
        }
        
        public void ActivityAddNoteAsync(ApiCredentials credentials, System.Guid activityId, string text) {
            this.ActivityAddNoteAsync(credentials, activityId, text, null);
        }

        /// <summary>
        /// Async counterpart of ActivityAddNote. It sends the same three values, and the result
        /// comes back only through ActivityAddNoteCompleted.
        /// </summary>
        public void ActivityAddNoteAsync(ApiCredentials credentials, System.Guid activityId, string text, object userState) {
            if ((this.ActivityAddNoteOperationCompleted == null)) {
                this.ActivityAddNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityAddNoteOperationCompleted);
            }
            this.InvokeAsync("ActivityAddNote", new object[] {
                        credentials,
                        activityId,
                        text}, this.ActivityAddNoteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the outcome of ActivityAddNoteAsync to subscribers, keeping the caller's
        /// UserState.
        /// </summary>
        private void OnActivityAddNoteOperationCompleted(object arg) {
            if ((this.ActivityAddNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityAddNoteCompleted(this, new ActivityAddNoteCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// The widest request in this class carries six elements: credentials, parentRelationId,
        /// then one entity-type id with its field-value array for the relation, and a second id
        /// with its array for the relationship.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationCreate", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationCreateResult RelationCreate(ApiCredentials credentials, System.Guid parentRelationId, System.Guid relationEntityTypeId, PvFieldValueData[] relationFieldValues, System.Guid relationshipEntityTypeId, PvFieldValueData[] relationshipFieldValues) {
            // Each type id sits directly before its own PvFieldValueData array. Keeping each pair
            // together and in this order matters, because the two Guids and the two arrays share
            // types, so a mix-up would compile and silently send the wrong data.
            object[] results = this.Invoke("RelationCreate", new object[] {
                        credentials,
                        parentRelationId,
                        relationEntityTypeId,
                        relationFieldValues,
                        relationshipEntityTypeId,
                        relationshipFieldValues});
            // The single return value is cast to RelationCreateResult. Any identifiers the service
            // assigns can reach the caller only through that result object.
            return ((RelationCreateResult)(results[0]));
        }
        
        public void RelationCreateAsync(ApiCredentials credentials, System.Guid parentRelationId, System.Guid relationEntityTypeId, PvFieldValueData[] relationFieldValues, System.Guid relationshipEntityTypeId, PvFieldValueData[] relationshipFieldValues) {
            this.RelationCreateAsync(credentials, parentRelationId, relationEntityTypeId, relationFieldValues, relationshipEntityTypeId, relationshipFieldValues, null);
        }

        /// <summary>
        /// The parameter list mirrors RelationCreate exactly, with userState added last. The array
        /// passed below must keep the same six-element order as the blocking version.
        /// </summary>
        public void RelationCreateAsync(ApiCredentials credentials, System.Guid parentRelationId, System.Guid relationEntityTypeId, PvFieldValueData[] relationFieldValues, System.Guid relationshipEntityTypeId, PvFieldValueData[] relationshipFieldValues, object userState) {
            if ((this.RelationCreateOperationCompleted == null)) {
                this.RelationCreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationCreateOperationCompleted);
            }
            this.InvokeAsync("RelationCreate", new object[] {
                        credentials,
                        parentRelationId,
                        relationEntityTypeId,
                        relationFieldValues,
                        relationshipEntityTypeId,
                        relationshipFieldValues}, this.RelationCreateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises RelationCreateCompleted. A handler that checks Error before reading the result
        /// avoids acting on a relation that was never created.
        /// </summary>
        private void OnRelationCreateOperationCompleted(object arg) {
            if ((this.RelationCreateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationCreateCompleted(this, new RelationCreateCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Sends a relation id and one array of field values. Unlike RelationCreate, no entity-type
        /// id is passed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationUpdate", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationUpdateResult RelationUpdate(ApiCredentials credentials, System.Guid relationId, PvFieldValueData[] fieldValues) {
            // fieldValues is placed third, after relationId. An array left null is handed to
            // XmlSerializer unchanged, with no check made in this wrapper.
            object[] results = this.Invoke("RelationUpdate", new object[] {
                        credentials,
                        relationId,
                        fieldValues});
            return ((RelationUpdateResult)(results[0]));
        }
        
        public void RelationUpdateAsync(ApiCredentials credentials, System.Guid relationId, PvFieldValueData[] fieldValues) {
            this.RelationUpdateAsync(credentials, relationId, fieldValues, null);
        }

        /// <summary>
        /// Same structure as ActivityUpdateAsync, with relationId and without a follow-up object.
        /// </summary>
        public void RelationUpdateAsync(ApiCredentials credentials, System.Guid relationId, PvFieldValueData[] fieldValues, object userState) {
            if ((this.RelationUpdateOperationCompleted == null)) {
                this.RelationUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationUpdateOperationCompleted);
            }
            this.InvokeAsync("RelationUpdate", new object[] {
                        credentials,
                        relationId,
                        fieldValues}, this.RelationUpdateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for RelationUpdate. It forwards Results, Error, Cancelled and
        /// UserState unchanged.
        /// </summary>
        private void OnRelationUpdateOperationCompleted(object arg) {
            if ((this.RelationUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationUpdateCompleted(this, new RelationUpdateCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Matches ActivityAddAttachment except that the owner is a relation. The file must again
        /// arrive already base64-encoded.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationAddAttachment", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationAddAttachmentResult RelationAddAttachment(ApiCredentials credentials, System.Guid relationId, string fileName, string base64EncodedFile) {
            // Element order is credentials, relationId, fileName, base64EncodedFile. The two
            // strings could be swapped without a compile error.
            object[] results = this.Invoke("RelationAddAttachment", new object[] {
                        credentials,
                        relationId,
                        fileName,
                        base64EncodedFile});
            return ((RelationAddAttachmentResult)(results[0]));
        }
        
        public void RelationAddAttachmentAsync(ApiCredentials credentials, System.Guid relationId, string fileName, string base64EncodedFile) {
            this.RelationAddAttachmentAsync(credentials, relationId, fileName, base64EncodedFile, null);
        }

        /// <summary>
        /// Uploads run through InvokeAsync like every other call, so the handler runs on the
        /// synchronization context that started the call, not on a network thread.
        /// </summary>
        public void RelationAddAttachmentAsync(ApiCredentials credentials, System.Guid relationId, string fileName, string base64EncodedFile, object userState) {
            if ((this.RelationAddAttachmentOperationCompleted == null)) {
                this.RelationAddAttachmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationAddAttachmentOperationCompleted);
            }
            this.InvokeAsync("RelationAddAttachment", new object[] {
                        credentials,
                        relationId,
                        fileName,
                        base64EncodedFile}, this.RelationAddAttachmentOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises RelationAddAttachmentCompleted once per finished upload that has a subscriber.
        /// </summary>
        private void OnRelationAddAttachmentOperationCompleted(object arg) {
            if ((this.RelationAddAttachmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationAddAttachmentCompleted(this, new RelationAddAttachmentCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Removes an attachment from a relation. As with the activity variant, the request carries
        /// both the owner id and the attachment id.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationDeleteAttachment", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationDeleteAttachmentResult RelationDeleteAttachment(ApiCredentials credentials, System.Guid relationId, System.Guid attachmentId) {
            // Positional order is relationId, then attachmentId. Both are Guids, so the compiler
            // cannot catch a swap.
            object[] results = this.Invoke("RelationDeleteAttachment", new object[] {
                        credentials,
                        relationId,
                        attachmentId});
            return ((RelationDeleteAttachmentResult)(results[0]));
        }
        
        public void RelationDeleteAttachmentAsync(ApiCredentials credentials, System.Guid relationId, System.Guid attachmentId) {
            this.RelationDeleteAttachmentAsync(credentials, relationId, attachmentId, null);
        }

        /// <summary>
        /// Async counterpart of RelationDeleteAttachment, using its own callback field, created on
        /// first use.
        /// </summary>
        public void RelationDeleteAttachmentAsync(ApiCredentials credentials, System.Guid relationId, System.Guid attachmentId, object userState) {
            if ((this.RelationDeleteAttachmentOperationCompleted == null)) {
                this.RelationDeleteAttachmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationDeleteAttachmentOperationCompleted);
            }
            this.InvokeAsync("RelationDeleteAttachment", new object[] {
                        credentials,
                        relationId,
                        attachmentId}, this.RelationDeleteAttachmentOperationCompleted, userState);
        }
        
        /// <summary>
        /// A handler that is absent or detached means deletion failures raised asynchronously are
        /// lost.
        /// </summary>
        private void OnRelationDeleteAttachmentOperationCompleted(object arg) {
            if ((this.RelationDeleteAttachmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationDeleteAttachmentCompleted(this, new RelationDeleteAttachmentCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Attaches a text note to a relation. The text is escaped by XmlSerializer, like the
        /// activity note.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationAddNote", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationAddNoteResult RelationAddNote(ApiCredentials credentials, System.Guid relationId, string text) {
            // Three elements: credentials, relationId, text.
            object[] results = this.Invoke("RelationAddNote", new object[] {
                        credentials,
                        relationId,
                        text});
            return ((RelationAddNoteResult)(results[0]));
        }
        
        public void RelationAddNoteAsync(ApiCredentials credentials, System.Guid relationId, string text) {
            this.RelationAddNoteAsync(credentials, relationId, text, null);
        }

        /// <summary>
        /// Starts RelationAddNote without blocking. Any exception from the exchange reaches the
        /// caller through the Error property of the completed args, not through this method.
        /// </summary>
        public void RelationAddNoteAsync(ApiCredentials credentials, System.Guid relationId, string text, object userState) {
            if ((this.RelationAddNoteOperationCompleted == null)) {
                this.RelationAddNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationAddNoteOperationCompleted);
            }
            this.InvokeAsync("RelationAddNote", new object[] {
                        credentials,
                        relationId,
                        text}, this.RelationAddNoteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for RelationAddNote.
        /// </summary>
        private void OnRelationAddNoteOperationCompleted(object arg) {
            if ((this.RelationAddNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationAddNoteCompleted(this, new RelationAddNoteCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Links two existing relations. Unlike RelationCreate, no relation fields are sent, only
        /// the relationship type and its field values.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipCreate", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipCreateResult RelationshipCreate(ApiCredentials credentials, System.Guid parentRelationId, System.Guid childRelationId, System.Guid relationshipEntityTypeId, PvFieldValueData[] relationshipFieldValues) {
            // parentRelationId and childRelationId are both Guids in positions two and three.
            // Exchanging them would compile and send a relationship in the opposite direction to
            // the one intended.
            object[] results = this.Invoke("RelationshipCreate", new object[] {
                        credentials,
                        parentRelationId,
                        childRelationId,
                        relationshipEntityTypeId,
                        relationshipFieldValues});
            // The cast result is the only value this operation yields; there are no out
            // parameters.
            return ((RelationshipCreateResult)(results[0]));
        }
        
        public void RelationshipCreateAsync(ApiCredentials credentials, System.Guid parentRelationId, System.Guid childRelationId, System.Guid relationshipEntityTypeId, PvFieldValueData[] relationshipFieldValues) {
            this.RelationshipCreateAsync(credentials, parentRelationId, childRelationId, relationshipEntityTypeId, relationshipFieldValues, null);
        }

        /// <summary>
        /// Keeps the five-value order of RelationshipCreate, with userState added last.
        /// </summary>
        public void RelationshipCreateAsync(ApiCredentials credentials, System.Guid parentRelationId, System.Guid childRelationId, System.Guid relationshipEntityTypeId, PvFieldValueData[] relationshipFieldValues, object userState) {
            if ((this.RelationshipCreateOperationCompleted == null)) {
                this.RelationshipCreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipCreateOperationCompleted);
            }
            this.InvokeAsync("RelationshipCreate", new object[] {
                        credentials,
                        parentRelationId,
                        childRelationId,
                        relationshipEntityTypeId,
                        relationshipFieldValues}, this.RelationshipCreateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises RelationshipCreateCompleted, carrying the caller's UserState to tell parallel
        /// link requests apart.
        /// </summary>
        private void OnRelationshipCreateOperationCompleted(object arg) {
            if ((this.RelationshipCreateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipCreateCompleted(this, new RelationshipCreateCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Updates an existing relationship by its id and a field-value array, the same pattern as
        /// RelationUpdate.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipUpdate", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipUpdateResult RelationshipUpdate(ApiCredentials credentials, System.Guid relationshipId, PvFieldValueData[] fieldValues) {
            // relationshipId must be a relationship's id, not a relation's id. Both are plain
            // Guids, so nothing in this wrapper tells them apart.
            object[] results = this.Invoke("RelationshipUpdate", new object[] {
                        credentials,
                        relationshipId,
                        fieldValues});
            return ((RelationshipUpdateResult)(results[0]));
        }
        
        public void RelationshipUpdateAsync(ApiCredentials credentials, System.Guid relationshipId, PvFieldValueData[] fieldValues) {
            this.RelationshipUpdateAsync(credentials, relationshipId, fieldValues, null);
        }

        /// <summary>
        /// Async form of RelationshipUpdate, sharing no callback field with RelationUpdateAsync.
        /// </summary>
        public void RelationshipUpdateAsync(ApiCredentials credentials, System.Guid relationshipId, PvFieldValueData[] fieldValues, object userState) {
            if ((this.RelationshipUpdateOperationCompleted == null)) {
                this.RelationshipUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipUpdateOperationCompleted);
            }
            this.InvokeAsync("RelationshipUpdate", new object[] {
                        credentials,
                        relationshipId,
                        fieldValues}, this.RelationshipUpdateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the RelationshipUpdate outcome to subscribers.
        /// </summary>
        private void OnRelationshipUpdateOperationCompleted(object arg) {
            if ((this.RelationshipUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipUpdateCompleted(this, new RelationshipUpdateCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// The date parameter is the only DateTime sent in this class. XmlSerializer writes it as
        /// xs:dateTime, and its Kind decides the zone part: Utc gets a Z suffix, Local gets the
        /// machine's current offset, and Unspecified gets no zone at all.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipAddMark", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipAddMarkResult RelationshipAddMark(ApiCredentials credentials, System.Guid relationshipId, System.Guid markId, System.DateTime date) {
            // Elements are credentials, relationshipId, markId, date. Because of the Kind rule
            // above, the same clock time built two different ways can reach the service as
            // different instants.
            object[] results = this.Invoke("RelationshipAddMark", new object[] {
                        credentials,
                        relationshipId,
                        markId,
                        date});
            return ((RelationshipAddMarkResult)(results[0]));
        }
        
        public void RelationshipAddMarkAsync(ApiCredentials credentials, System.Guid relationshipId, System.Guid markId, System.DateTime date) {
            this.RelationshipAddMarkAsync(credentials, relationshipId, markId, date, null);
        }

        /// <summary>
        /// The DateTime is stored in the parameter array as a boxed value when the call starts.
        /// Changing the caller's variable afterwards does not affect the request.
        /// </summary>
        public void RelationshipAddMarkAsync(ApiCredentials credentials, System.Guid relationshipId, System.Guid markId, System.DateTime date, object userState) {
            if ((this.RelationshipAddMarkOperationCompleted == null)) {
                this.RelationshipAddMarkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipAddMarkOperationCompleted);
            }
            this.InvokeAsync("RelationshipAddMark", new object[] {
                        credentials,
                        relationshipId,
                        markId,
                        date}, this.RelationshipAddMarkOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for RelationshipAddMark.
        /// </summary>
        private void OnRelationshipAddMarkOperationCompleted(object arg) {
            if ((this.RelationshipAddMarkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipAddMarkCompleted(this, new RelationshipAddMarkCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Removing a mark needs only the relationship and mark ids. No date is sent, unlike
        /// RelationshipAddMark.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipRemoveMark", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipRemoveMarkResult RelationshipRemoveMark(ApiCredentials credentials, System.Guid relationshipId, System.Guid markId) {
            // relationshipId comes before markId, and both are Guids.
            object[] results = this.Invoke("RelationshipRemoveMark", new object[] {
                        credentials,
                        relationshipId,
                        markId});
            return ((RelationshipRemoveMarkResult)(results[0]));
        }
        
        public void RelationshipRemoveMarkAsync(ApiCredentials credentials, System.Guid relationshipId, System.Guid markId) {
            this.RelationshipRemoveMarkAsync(credentials, relationshipId, markId, null);
        }

        /// <summary>
        /// Async counterpart of RelationshipRemoveMark, using the same lazy callback pattern.
        /// </summary>
        public void RelationshipRemoveMarkAsync(ApiCredentials credentials, System.Guid relationshipId, System.Guid markId, object userState) {
            if ((this.RelationshipRemoveMarkOperationCompleted == null)) {
                this.RelationshipRemoveMarkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipRemoveMarkOperationCompleted);
            }
            this.InvokeAsync("RelationshipRemoveMark", new object[] {
                        credentials,
                        relationshipId,
                        markId}, this.RelationshipRemoveMarkOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises RelationshipRemoveMarkCompleted for each finished asynchronous removal that has a
        /// subscriber.
        /// </summary>
        private void OnRelationshipRemoveMarkOperationCompleted(object arg) {
            if ((this.RelationshipRemoveMarkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipRemoveMarkCompleted(this, new RelationshipRemoveMarkCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Product group fields travel together as one PvProductGroupData object rather than as a
        /// field-value array, so the request body nests that object's serialized members under one
        /// parameter element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGroupCreate", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGroupCreateResult ProductGroupCreate(ApiCredentials credentials, PvProductGroupData productGroupData) {
            // Two elements only: credentials and the product group data.
            object[] results = this.Invoke("ProductGroupCreate", new object[] {
                        credentials,
                        productGroupData});
            return ((ProductGroupCreateResult)(results[0]));
        }
        
        public void ProductGroupCreateAsync(ApiCredentials credentials, PvProductGroupData productGroupData) {
            this.ProductGroupCreateAsync(credentials, productGroupData, null);
        }

        /// <summary>
        /// Async form of ProductGroupCreate. The data object is referenced from the parameter array
        /// until it is serialized, so the caller should not modify it while the call is pending.
        /// </summary>
        public void ProductGroupCreateAsync(ApiCredentials credentials, PvProductGroupData productGroupData, object userState) {
            if ((this.ProductGroupCreateOperationCompleted == null)) {
                this.ProductGroupCreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGroupCreateOperationCompleted);
            }
            this.InvokeAsync("ProductGroupCreate", new object[] {
                        credentials,
                        productGroupData}, this.ProductGroupCreateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for ProductGroupCreate.
        /// </summary>
        private void OnProductGroupCreateOperationCompleted(object arg) {
            if ((this.ProductGroupCreateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProductGroupCreateCompleted(this, new ProductGroupCreateCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same data type as ProductGroupCreate. No separate id parameter is passed,
        /// unlike the activity, relation and relationship updates.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGroupUpdate", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGroupUpdateResult ProductGroupUpdate(ApiCredentials credentials, PvProductGroupData productGroupData) {
            // Same two-element layout as ProductGroupCreate. Only the operation name, and with it
            // the SOAPAction, tells the two requests apart.
            object[] results = this.Invoke("ProductGroupUpdate", new object[] {
                        credentials,
                        productGroupData});
            return ((ProductGroupUpdateResult)(results[0]));
        }
        
        public void ProductGroupUpdateAsync(ApiCredentials credentials, PvProductGroupData productGroupData) {
            this.ProductGroupUpdateAsync(credentials, productGroupData, null);
        }

        /// <summary>
        /// Async counterpart of ProductGroupUpdate, with its own callback field.
        /// </summary>
        public void ProductGroupUpdateAsync(ApiCredentials credentials, PvProductGroupData productGroupData, object userState) {
            if ((this.ProductGroupUpdateOperationCompleted == null)) {
                this.ProductGroupUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGroupUpdateOperationCompleted);
            }
            this.InvokeAsync("ProductGroupUpdate", new object[] {
                        credentials,
                        productGroupData}, this.ProductGroupUpdateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Last completion handler in this class. It forwards the ProductGroupUpdate outcome the
        /// same way as the others, so subscribers must check Error and Cancelled first.
        /// </summary>
        private void OnProductGroupUpdateOperationCompleted(object arg) {
            if ((this.ProductGroupUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs args = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProductGroupUpdateCompleted(this, new ProductGroupUpdateCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }
    }
}
