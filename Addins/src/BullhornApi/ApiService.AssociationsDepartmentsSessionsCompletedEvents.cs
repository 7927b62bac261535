/*
 * Adds to the SOAP client proxy the completion events for association, department, user-type,
 * field-map, layout and session calls, plus blocking and asynchronous operations to fetch and
 * delete a file. Each event's accessors combine or remove delegates on a matching handler field,
 * which the async completion callbacks invoke. A blocking call passes its arguments to Invoke,
 * which sends them as the SOAP request body and returns the response parts as an object array
 * whose first slot is cast to the result type. An async call builds its completion callback once,
 * hands it to InvokeAsync, and that callback wraps the raw invocation results in typed event
 * arguments before raising the completed event.
 */
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Addins.BullhornApi
{
    #region Classes

    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        /// <remarks/>
        public event getAssociationIdsCompletedEventHandler getAssociationIdsCompleted
        {
            // Delegates are combined, so subscribing the same handler twice makes it run twice per
            // completion, and one -= removes only one copy.
            add { this.getAssociationIdsCompletedHandler += value; }
            remove { this.getAssociationIdsCompletedHandler -= value; }
        }

        /// <remarks/>
        public event associateMultipleCompletedEventHandler associateMultipleCompleted
        {
            add { this.associateMultipleCompletedHandler += value; }
            remove { this.associateMultipleCompletedHandler -= value; }
        }

        /// <remarks/>
        public event unassociateCompletedEventHandler unassociateCompleted
        {
            add { this.unassociateCompletedHandler += value; }
            remove { this.unassociateCompletedHandler -= value; }
        }

        /// <remarks/>
        public event unassociateMultipleCompletedEventHandler unassociateMultipleCompleted
        {
            add { this.unassociateMultipleCompletedHandler += value; }
            remove { this.unassociateMultipleCompletedHandler -= value; }
        }

        /// <remarks/>
        public event getDepartmentUserIdsCompletedEventHandler getDepartmentUserIdsCompleted
        {
            add { this.getDepartmentUserIdsCompletedHandler += value; }
            remove { this.getDepartmentUserIdsCompletedHandler -= value; }
        }

        /// <remarks/>
        public event getUserDepartmentIdsCompletedEventHandler getUserDepartmentIdsCompleted
        {
            add { this.getUserDepartmentIdsCompletedHandler += value; }
            remove { this.getUserDepartmentIdsCompletedHandler -= value; }
        }

        /// <remarks/>
        public event getUserPrimaryDepartmentIdCompletedEventHandler getUserPrimaryDepartmentIdCompleted
        {
            add { this.getUserPrimaryDepartmentIdCompletedHandler += value; }
            remove { this.getUserPrimaryDepartmentIdCompletedHandler -= value; }
        }

        /// <remarks/>
        public event getUserTypesCompletedEventHandler getUserTypesCompleted
        {
            add { this.getUserTypesCompletedHandler += value; }
            remove { this.getUserTypesCompletedHandler -= value; }
        }

        /// <remarks/>
        public event _exportApiEnumsCompletedEventHandler _exportApiEnumsCompleted
        {
            add { this._exportApiEnumsCompletedHandler += value; }
            remove { this._exportApiEnumsCompletedHandler -= value; }
        }

        /// <remarks/>
        public event getEntityFieldMapsCompletedEventHandler getEntityFieldMapsCompleted
        {
            add { this.getEntityFieldMapsCompletedHandler += value; }
            remove { this.getEntityFieldMapsCompletedHandler -= value; }
        }

        /// <remarks/>
        public event getJobOrderFieldMapsCompletedEventHandler getJobOrderFieldMapsCompleted
        {
            add { this.getJobOrderFieldMapsCompletedHandler += value; }
            remove { this.getJobOrderFieldMapsCompletedHandler -= value; }
        }

        /// <remarks/>
        public event getViewLayoutCompletedEventHandler getViewLayoutCompleted
        {
            add { this.getViewLayoutCompletedHandler += value; }
            remove { this.getViewLayoutCompletedHandler -= value; }
        }

        /// <remarks/>
        public event getJobOrderViewLayoutCompletedEventHandler getJobOrderViewLayoutCompleted
        {
            add { this.getJobOrderViewLayoutCompletedHandler += value; }
            remove { this.getJobOrderViewLayoutCompletedHandler -= value; }
        }

        /// <remarks/>
        public event startSessionCompletedEventHandler startSessionCompleted
        {
            // The session events follow the same pattern: nothing is raised unless a handler has
            // been attached to the backing field.
            add { this.startSessionCompletedHandler += value; }
            remove { this.startSessionCompletedHandler -= value; }
        }

        /// <remarks/>
        public event startPartnerSessionCompletedEventHandler startPartnerSessionCompleted
        {
            add { this.startPartnerSessionCompletedHandler += value; }
            remove { this.startPartnerSessionCompletedHandler -= value; }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetFileResult getFile([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object entityId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object fileId) {
            // The array order has to match this method's parameter order, because Invoke binds
            // each element to the parameter in the same position; a SOAP fault comes back as a
            // thrown exception rather than as a result.
            object[] results = this.Invoke("getFile", new object[] {
                        session,
                        entityName,
                        entityId,
                        fileId});
            // With the wrapped parameter style the response carries one return element, so it sits
            // at index 0; a different deserialized type would throw InvalidCastException here.
            return ((apiGetFileResult)(results[0]));
        }

        /// <remarks/>
        public void getFileAsync(string session, string entityName, object entityId, object fileId) {
            // A null userState leaves callers unable to tell overlapping getFile completions apart
            // by UserState in the event arguments.
            this.getFileAsync(session, entityName, entityId, fileId, null);
        }

        /// <remarks/>
        public void getFileAsync(string session, string entityName, object entityId, object fileId, object userState) {
            // The callback delegate is created on the first async call and reused by every later
            // one, so all pending getFile calls complete through the same delegate.
            if ((this.getFileOperationCompleted == null)) {
                this.getFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFileOperationCompleted);
            }
            // Returns at once; when the response arrives, InvokeAsync runs the callback through
            // the synchronization context captured for this operation, e.g. on the UI thread of a
            // WinForms application.
            this.InvokeAsync("getFile", new object[] {
                        session,
                        entityName,
                        entityId,
                        fileId}, this.getFileOperationCompleted, userState);
        }

        private void OngetFileOperationCompleted(object arg) {
            // With no subscribers the completed result, including any error or cancellation, is
            // discarded without notice.
            if ((this.getFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState pass through unchanged, so the file
                // result stays at Results[0], the same slot the blocking path reads.
                this.getFileCompleted(this, new getFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
       

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiDeleteFileResult deleteFile([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object entityId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] object fileId) {
            // Same positional contract as getFile: session, entity name, entity id, then file id,
            // in the order the service expects them.
            object[] results = this.Invoke("deleteFile", new object[] {
                        session,
                        entityName,
                        entityId,
                        fileId});
            // The delete outcome is read from slot 0 just as in getFile, and a server fault
            // surfaces as an exception from Invoke before this cast runs.
            return ((apiDeleteFileResult)(results[0]));
        }

        /// <remarks/>
        public void deleteFileAsync(string session, string entityName, object entityId, object fileId) {
            // Forwards with a null userState, so overlapping deletes cannot be told apart when
            // they complete.
            this.deleteFileAsync(session, entityName, entityId, fileId, null);
        }

        /// <remarks/>
        public void deleteFileAsync(string session, string entityName, object entityId, object fileId, object userState) {
            // The delete callback is created lazily and kept separately from the getFile one, so
            // each operation raises only its own completed event.
            if ((this.deleteFileOperationCompleted == null)) {
                this.deleteFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteFileOperationCompleted);
            }
            // Returns before the server answers; OndeleteFileOperationCompleted receives the
            // invocation arguments, including any error, once the response or failure arrives.
            this.InvokeAsync("deleteFile", new object[] {
                        session,
                        entityName,
                        entityId,
                        fileId}, this.deleteFileOperationCompleted, userState);
        }
    }
    #endregion
}
