/*
 * Exposes a set of remote SOAP operations as typed client methods: relationship lookups and
 * searches, products and product groups, attachments, datastore lists, user notifications and
 * activity creation. Every operation has the same parts: a blocking method that packs its
 * arguments into an object array in declared order, sends them through the base protocol's Invoke
 * and casts the first returned element to its result type; an Async overload that forwards a null
 * userState; an Async overload that creates a cached callback on first use and calls InvokeAsync;
 * and a private handler that turns the base class's completion data into a typed Completed event.
 * Both paths pass the same operation name string, so the async path serializes with the blocking
 * method's SOAP attributes. Credentials are the first argument of every call, and no session state
 * is kept between calls apart from each operation's cached callback delegate.
 */
namespace Addins.PerfectViewService {
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Marks a document/literal call with wrapped parameters: the request body is one element
        /// named after the operation, with one child element per parameter in the given namespace,
        /// and the first string becomes the SOAP action header. Invoke and InvokeAsync both find
        /// this attribute by looking up the method whose name they are given, so the async
        /// overloads below depend on it as well.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipGetEmployees", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipGetEmployeesResult RelationshipGetEmployees(ApiCredentials credentials, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            // Invoke finds this method by the name string, so the string must stay equal to the
            // method name; array positions map to parameters in declared order, so changing one
            // without the other sends values under the wrong elements. Because includeFields
            // carries IsNullable=true, a null here is sent as an explicit nil element rather than
            // being left out.
            object[] results = this.Invoke("RelationshipGetEmployees", new object[] {
                        credentials,
                        includeFields});
            // Element 0 of the returned array is the deserialized return value; this operation has
            // no out or ref parameters, so nothing follows it. A SOAP fault or transport failure
            // is thrown by Invoke, so this cast is reached only when a response body was read.
            return ((RelationshipGetEmployeesResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationshipGetEmployeesAsync(ApiCredentials credentials, System.Nullable<bool> includeFields) {
            // With a null userState the caller cannot cancel this specific call through
            // CancelAsync and cannot tell overlapping calls apart in the Completed handler.
            this.RelationshipGetEmployeesAsync(credentials, includeFields, null);
        }
        
        /// <remarks/>
        public void RelationshipGetEmployeesAsync(ApiCredentials credentials, System.Nullable<bool> includeFields, object userState) {
            // The delegate is built on first use and kept in the field, so every later async call
            // of this operation reuses one callback instance.
            if ((this.RelationshipGetEmployeesOperationCompleted == null)) {
                this.RelationshipGetEmployeesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipGetEmployeesOperationCompleted);
            }
            // Returns at once; the response or error is later delivered to the cached callback,
            // posted through the synchronization context that was current when this call was made,
            // so a UI caller gets the completion on its own thread.
            this.InvokeAsync("RelationshipGetEmployees", new object[] {
                        credentials,
                        includeFields}, this.RelationshipGetEmployeesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Errors and cancellation reach this handler as data inside the argument, not as thrown
        /// exceptions.
        /// </summary>
        private void OnRelationshipGetEmployeesOperationCompleted(object arg) {
            // When nothing is subscribed, the outcome of the call, including any error, is dropped
            // silently.
            if ((this.RelationshipGetEmployeesCompleted != null)) {
                // The argument is the base class's completion object, which carries the raw
                // results array together with Error, Cancelled and UserState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results array in the operation's own event args so subscribers get
                // a typed result, and passes Error, Cancelled and the caller's userState on
                // unchanged so a handler can match the event to the call that started it.
                this.RelationshipGetEmployeesCompleted(this, new RelationshipGetEmployeesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The from and to values are written as xsd:dateTime, and their Kind decides the text: Utc
        /// gets a trailing Z, Local gets the machine's offset and Unspecified gets none, so callers
        /// that build these values differently may be read by the server as different ranges.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipGetEmployeesModified", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipGetEmployeesModifiedResult RelationshipGetEmployeesModified(ApiCredentials credentials, System.DateTime from, System.DateTime to, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            // Nothing here checks that from precedes to; an inverted range, such as from set to
            // the day after to, is sent to the server exactly as given.
            object[] results = this.Invoke("RelationshipGetEmployeesModified", new object[] {
                        credentials,
                        from,
                        to,
                        includeFields});
            // Element 0 is cast to the operation's result type; a fault would already have been
            // thrown by Invoke before this line.
            return ((RelationshipGetEmployeesModifiedResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationshipGetEmployeesModifiedAsync(ApiCredentials credentials, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields) {
            // Forwards with a null userState, so only one call per client can be told apart by its
            // state object.
            this.RelationshipGetEmployeesModifiedAsync(credentials, from, to, includeFields, null);
        }
        
        /// <remarks/>
        public void RelationshipGetEmployeesModifiedAsync(ApiCredentials credentials, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields, object userState) {
            // Created on the first async call for this operation and reused after that, like the
            // other cached callbacks in this class.
            if ((this.RelationshipGetEmployeesModifiedOperationCompleted == null)) {
                this.RelationshipGetEmployeesModifiedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipGetEmployeesModifiedOperationCompleted);
            }
            // The four arguments must stay in the same order as the blocking method's parameters,
            // because serialization reads that method's signature through the name string.
            this.InvokeAsync("RelationshipGetEmployeesModified", new object[] {
                        credentials,
                        from,
                        to,
                        includeFields}, this.RelationshipGetEmployeesModifiedOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the context captured by InvokeAsync and converts the base completion data into
        /// this operation's typed event.
        /// </summary>
        private void OnRelationshipGetEmployeesModifiedOperationCompleted(object arg) {
            // Without a subscriber the result and any error are discarded.
            if ((this.RelationshipGetEmployeesModifiedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands over the results array unchanged; reading the typed result is left to the
                // event args class.
                this.RelationshipGetEmployeesModifiedCompleted(this, new RelationshipGetEmployeesModifiedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same wrapped literal binding as the other operations; only includeFields is marked
        /// nullable, so a null nameSearchText is left out of the request instead of being sent as
        /// nil.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipSearchByName", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipSearchByNameResult RelationshipSearchByName(ApiCredentials credentials, string nameSearchText, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            // The search text is passed as given; no trimming, length check or wildcard handling
            // happens on the client side.
            object[] results = this.Invoke("RelationshipSearchByName", new object[] {
                        credentials,
                        nameSearchText,
                        includeFields});
            // The cast succeeds only if the response element deserializes into this result type; a
            // null body element yields a null result rather than an exception.
            return ((RelationshipSearchByNameResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationshipSearchByNameAsync(ApiCredentials credentials, string nameSearchText, System.Nullable<bool> includeFields) {
            // A null userState is passed, which leaves this call anonymous among any overlapping
            // searches.
            this.RelationshipSearchByNameAsync(credentials, nameSearchText, includeFields, null);
        }
        
        /// <remarks/>
        public void RelationshipSearchByNameAsync(ApiCredentials credentials, string nameSearchText, System.Nullable<bool> includeFields, object userState) {
            // The callback is built once per client and then shared by every async search by name.
            if ((this.RelationshipSearchByNameOperationCompleted == null)) {
                this.RelationshipSearchByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipSearchByNameOperationCompleted);
            }
            // The name string selects the blocking method's metadata, so its nullable marking of
            // includeFields applies to the async call too.
            this.InvokeAsync("RelationshipSearchByName", new object[] {
                        credentials,
                        nameSearchText,
                        includeFields}, this.RelationshipSearchByNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised on the captured context once the server has answered, failed or the call was
        /// cancelled.
        /// </summary>
        private void OnRelationshipSearchByNameOperationCompleted(object arg) {
            if ((this.RelationshipSearchByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState pass through untouched, so subscribers must check
                // Error before using the result.
                this.RelationshipSearchByNameCompleted(this, new RelationshipSearchByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Document/literal wrapped call with six parameters; includeFields alone is marked
        /// nullable, so a null array for fieldValues is left out of the request rather than sent as
        /// nil.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipSearchByField", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipSearchByFieldResult RelationshipSearchByField(ApiCredentials credentials, System.Guid relationshipEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            // pageNumber and pageSize are not range-checked here: a call with pageNumber 0 and
            // pageSize 50 reaches the server as exactly those two values, and whether numbering
            // starts at 0 or 1 is decided there.
            object[] results = this.Invoke("RelationshipSearchByField", new object[] {
                        credentials,
                        relationshipEntityTypeId,
                        fieldValues,
                        pageNumber,
                        pageSize,
                        includeFields});
            // Element 0 is the typed search result; any paging information it holds comes from the
            // server, not from this method.
            return ((RelationshipSearchByFieldResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationshipSearchByFieldAsync(ApiCredentials credentials, System.Guid relationshipEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, System.Nullable<bool> includeFields) {
            // Passes null as userState, so overlapping paged searches cannot be told apart through
            // the event.
            this.RelationshipSearchByFieldAsync(credentials, relationshipEntityTypeId, fieldValues, pageNumber, pageSize, includeFields, null);
        }
        
        /// <remarks/>
        public void RelationshipSearchByFieldAsync(ApiCredentials credentials, System.Guid relationshipEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, System.Nullable<bool> includeFields, object userState) {
            // One callback per client instance serves every async field search, whatever page is
            // requested.
            if ((this.RelationshipSearchByFieldOperationCompleted == null)) {
                this.RelationshipSearchByFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipSearchByFieldOperationCompleted);
            }
            // The order here must match the blocking method's parameters, because the fieldValues
            // array and the two integers are serialized by position.
            this.InvokeAsync("RelationshipSearchByField", new object[] {
                        credentials,
                        relationshipEntityTypeId,
                        fieldValues,
                        pageNumber,
                        pageSize,
                        includeFields}, this.RelationshipSearchByFieldOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base completion data for field searches into the typed event.
        /// </summary>
        private void OnRelationshipSearchByFieldOperationCompleted(object arg) {
            if ((this.RelationshipSearchByFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The userState given to the async call comes back here unchanged, which is how a
                // caller can tell which page a completion belongs to.
                this.RelationshipSearchByFieldCompleted(this, new RelationshipSearchByFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call taking a single relationship identifier alongside the credentials.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipGetMarks", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipGetMarksResult RelationshipGetMarks(ApiCredentials credentials, System.Guid relationshipId) {
            // The Guid is serialized in its standard hyphenated text form inside the request
            // element.
            object[] results = this.Invoke("RelationshipGetMarks", new object[] {
                        credentials,
                        relationshipId});
            // Element 0 holds the deserialized result; this operation has no further outputs.
            return ((RelationshipGetMarksResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationshipGetMarksAsync(ApiCredentials credentials, System.Guid relationshipId) {
            // Forwards with a null userState.
            this.RelationshipGetMarksAsync(credentials, relationshipId, null);
        }
        
        /// <remarks/>
        public void RelationshipGetMarksAsync(ApiCredentials credentials, System.Guid relationshipId, object userState) {
            // The delegate is created once and reused for every async call of this operation.
            if ((this.RelationshipGetMarksOperationCompleted == null)) {
                this.RelationshipGetMarksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipGetMarksOperationCompleted);
            }
            // Serialization uses the blocking method's attributes, which are found through this
            // name string.
            this.InvokeAsync("RelationshipGetMarks", new object[] {
                        credentials,
                        relationshipId}, this.RelationshipGetMarksOperationCompleted, userState);
        }
        
        /// <summary>
        /// Called on the captured context when the call finishes, fails or is cancelled.
        /// </summary>
        private void OnRelationshipGetMarksOperationCompleted(object arg) {
            if ((this.RelationshipGetMarksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Errors reach subscribers through the event args, not as exceptions.
                this.RelationshipGetMarksCompleted(this, new RelationshipGetMarksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call that takes a product group identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGroupGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGroupGetResult ProductGroupGet(ApiCredentials credentials, System.Guid productGroupId) {
            // The arguments are packed in declared order; the server reads them by element name,
            // and the base class builds those names from the signature.
            object[] results = this.Invoke("ProductGroupGet", new object[] {
                        credentials,
                        productGroupId});
            // Casts element 0 to the group result type.
            return ((ProductGroupGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProductGroupGetAsync(ApiCredentials credentials, System.Guid productGroupId) {
            // Passes a null userState through to the full overload.
            this.ProductGroupGetAsync(credentials, productGroupId, null);
        }
        
        /// <remarks/>
        public void ProductGroupGetAsync(ApiCredentials credentials, System.Guid productGroupId, object userState) {
            // Lazy creation keeps a single callback instance per client for this operation.
            if ((this.ProductGroupGetOperationCompleted == null)) {
                this.ProductGroupGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGroupGetOperationCompleted);
            }
            // Returns immediately; the completion arrives later through the cached callback.
            this.InvokeAsync("ProductGroupGet", new object[] {
                        credentials,
                        productGroupId}, this.ProductGroupGetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the base class's completion data to the typed Completed event.
        /// </summary>
        private void OnProductGroupGetOperationCompleted(object arg) {
            if ((this.ProductGroupGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get the same Error, Cancelled and UserState values the base class
                // reported.
                this.ProductGroupGetCompleted(this, new ProductGroupGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes only the credentials, so the request body carries one child element besides the
        /// wrapper.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGroupGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGroupGetAllResult ProductGroupGetAll(ApiCredentials credentials) {
            // The single-element array still has to match the one-parameter signature by position.
            object[] results = this.Invoke("ProductGroupGetAll", new object[] {
                        credentials});
            // Element 0 is the result covering every product group the server returns.
            return ((ProductGroupGetAllResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProductGroupGetAllAsync(ApiCredentials credentials) {
            // Forwards with a null userState.
            this.ProductGroupGetAllAsync(credentials, null);
        }
        
        /// <remarks/>
        public void ProductGroupGetAllAsync(ApiCredentials credentials, object userState) {
            // The callback is built on the first async call and reused after that.
            if ((this.ProductGroupGetAllOperationCompleted == null)) {
                this.ProductGroupGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGroupGetAllOperationCompleted);
            }
            // Only the credentials are sent; the operation name string links this call to the
            // blocking method's metadata.
            this.InvokeAsync("ProductGroupGetAll", new object[] {
                        credentials}, this.ProductGroupGetAllOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the completion data into the typed event for this operation.
        /// </summary>
        private void OnProductGroupGetAllOperationCompleted(object arg) {
            if ((this.ProductGroupGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // If nothing is subscribed, this line is skipped and the result is lost.
                this.ProductGroupGetAllCompleted(this, new ProductGroupGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call taking one product identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGetResult ProductGet(ApiCredentials credentials, System.Guid productId) {
            // The identifier is sent as given; nothing here checks whether it refers to an
            // existing product.
            object[] results = this.Invoke("ProductGet", new object[] {
                        credentials,
                        productId});
            // Casts element 0 to the product result type.
            return ((ProductGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProductGetAsync(ApiCredentials credentials, System.Guid productId) {
            // Forwards with a null userState.
            this.ProductGetAsync(credentials, productId, null);
        }
        
        /// <remarks/>
        public void ProductGetAsync(ApiCredentials credentials, System.Guid productId, object userState) {
            // Shares one cached callback across all async product lookups on this client.
            if ((this.ProductGetOperationCompleted == null)) {
                this.ProductGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGetOperationCompleted);
            }
            // Same name string as the blocking method, so the async request has the same shape on
            // the wire.
            this.InvokeAsync("ProductGet", new object[] {
                        credentials,
                        productId}, this.ProductGetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed event once the call has completed.
        /// </summary>
        private void OnProductGetOperationCompleted(object arg) {
            if ((this.ProductGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw results array is handed to the event args without being inspected here.
                this.ProductGetCompleted(this, new ProductGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Credentials-only call for the full product list.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGetAllResult ProductGetAll(ApiCredentials credentials) {
            // One argument, matching the one-parameter signature.
            object[] results = this.Invoke("ProductGetAll", new object[] {
                        credentials});
            // Element 0 holds every product returned by the server.
            return ((ProductGetAllResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProductGetAllAsync(ApiCredentials credentials) {
            // Forwards with a null userState.
            this.ProductGetAllAsync(credentials, null);
        }
        
        /// <remarks/>
        public void ProductGetAllAsync(ApiCredentials credentials, object userState) {
            // Lazily creates and caches this operation's callback.
            if ((this.ProductGetAllOperationCompleted == null)) {
                this.ProductGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGetAllOperationCompleted);
            }
            // Fires the request and returns; the result comes back through the cached callback.
            this.InvokeAsync("ProductGetAll", new object[] {
                        credentials}, this.ProductGetAllOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the full product list.
        /// </summary>
        private void OnProductGetAllOperationCompleted(object arg) {
            if ((this.ProductGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled travel with the result, so subscribers must check them
                // before reading it.
                this.ProductGetAllCompleted(this, new ProductGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call filtering products by a group identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGetAllByGroup", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGetAllByGroupResult ProductGetAllByGroup(ApiCredentials credentials, System.Guid productGroupId) {
            // The group identifier follows the credentials, in the same order as the signature.
            object[] results = this.Invoke("ProductGetAllByGroup", new object[] {
                        credentials,
                        productGroupId});
            // Casts element 0 to the by-group result type.
            return ((ProductGetAllByGroupResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProductGetAllByGroupAsync(ApiCredentials credentials, System.Guid productGroupId) {
            // Forwards with a null userState.
            this.ProductGetAllByGroupAsync(credentials, productGroupId, null);
        }
        
        /// <remarks/>
        public void ProductGetAllByGroupAsync(ApiCredentials credentials, System.Guid productGroupId, object userState) {
            // One callback instance is reused for all async by-group lookups.
            if ((this.ProductGetAllByGroupOperationCompleted == null)) {
                this.ProductGetAllByGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGetAllByGroupOperationCompleted);
            }
            // Serialization takes the blocking method's signature through the name string.
            this.InvokeAsync("ProductGetAllByGroup", new object[] {
                        credentials,
                        productGroupId}, this.ProductGetAllByGroupOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base completion data into the typed by-group event.
        /// </summary>
        private void OnProductGetAllByGroupOperationCompleted(object arg) {
            if ((this.ProductGetAllByGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the caller's userState back so concurrent group queries can be matched to
                // their responses.
                this.ProductGetAllByGroupCompleted(this, new ProductGetAllByGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call fetching one attachment by identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/AttachmentGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttachmentGetResult AttachmentGet(ApiCredentials credentials, System.Guid attachmentId) {
            // The attachment identifier follows the credentials in declared order.
            object[] results = this.Invoke("AttachmentGet", new object[] {
                        credentials,
                        attachmentId});
            // Element 0 holds the deserialized attachment result; how much content it carries
            // depends on what the server returns.
            return ((AttachmentGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void AttachmentGetAsync(ApiCredentials credentials, System.Guid attachmentId) {
            // Forwards with a null userState.
            this.AttachmentGetAsync(credentials, attachmentId, null);
        }
        
        /// <remarks/>
        public void AttachmentGetAsync(ApiCredentials credentials, System.Guid attachmentId, object userState) {
            // Caches the callback on first use.
            if ((this.AttachmentGetOperationCompleted == null)) {
                this.AttachmentGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAttachmentGetOperationCompleted);
            }
            // Returns at once; the deserialized response arrives through the cached callback.
            this.InvokeAsync("AttachmentGet", new object[] {
                        credentials,
                        attachmentId}, this.AttachmentGetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for single attachment fetches.
        /// </summary>
        private void OnAttachmentGetOperationCompleted(object arg) {
            if ((this.AttachmentGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Delivers the typed result along with any error to subscribers.
                this.AttachmentGetCompleted(this, new AttachmentGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call that takes an attachment identifier and returns a result object
        /// from the server rather than file content.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/AttachmentGetGoogleDocsUrl", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttachmentGetGoogleDocsUrlResult AttachmentGetGoogleDocsUrl(ApiCredentials credentials, System.Guid attachmentId) {
            // Sends the same two arguments as AttachmentGet, but to a different operation name and
            // SOAP action.
            object[] results = this.Invoke("AttachmentGetGoogleDocsUrl", new object[] {
                        credentials,
                        attachmentId});
            // Casts element 0 to this operation's own result type.
            return ((AttachmentGetGoogleDocsUrlResult)(results[0]));
        }
        
        /// <remarks/>
        public void AttachmentGetGoogleDocsUrlAsync(ApiCredentials credentials, System.Guid attachmentId) {
            // Forwards with a null userState.
            this.AttachmentGetGoogleDocsUrlAsync(credentials, attachmentId, null);
        }
        
        /// <remarks/>
        public void AttachmentGetGoogleDocsUrlAsync(ApiCredentials credentials, System.Guid attachmentId, object userState) {
            // Creates the callback once per client.
            if ((this.AttachmentGetGoogleDocsUrlOperationCompleted == null)) {
                this.AttachmentGetGoogleDocsUrlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAttachmentGetGoogleDocsUrlOperationCompleted);
            }
            // The name string here must match AttachmentGetGoogleDocsUrl exactly for its metadata
            // to be found.
            this.InvokeAsync("AttachmentGetGoogleDocsUrl", new object[] {
                        credentials,
                        attachmentId}, this.AttachmentGetGoogleDocsUrlOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for this operation.
        /// </summary>
        private void OnAttachmentGetGoogleDocsUrlOperationCompleted(object arg) {
            if ((this.AttachmentGetGoogleDocsUrlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes results, error, cancellation flag and userState through to the typed
                // event args.
                this.AttachmentGetGoogleDocsUrlCompleted(this, new AttachmentGetGoogleDocsUrlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call listing datastore items for one entity type identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/DatastoreGetItems", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DatastoreGetItemsResult DatastoreGetItems(ApiCredentials credentials, System.Guid entityTypeId) {
            // The entity type identifier follows the credentials in the order of the signature.
            object[] results = this.Invoke("DatastoreGetItems", new object[] {
                        credentials,
                        entityTypeId});
            // Element 0 is the item list result.
            return ((DatastoreGetItemsResult)(results[0]));
        }
        
        /// <remarks/>
        public void DatastoreGetItemsAsync(ApiCredentials credentials, System.Guid entityTypeId) {
            // Forwards with a null userState.
            this.DatastoreGetItemsAsync(credentials, entityTypeId, null);
        }
        
        /// <remarks/>
        public void DatastoreGetItemsAsync(ApiCredentials credentials, System.Guid entityTypeId, object userState) {
            // Lazy, one-time creation of the callback for this operation.
            if ((this.DatastoreGetItemsOperationCompleted == null)) {
                this.DatastoreGetItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDatastoreGetItemsOperationCompleted);
            }
            // The async request has the same shape as the blocking one because both use this name
            // string.
            this.InvokeAsync("DatastoreGetItems", new object[] {
                        credentials,
                        entityTypeId}, this.DatastoreGetItemsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for datastore item lists.
        /// </summary>
        private void OnDatastoreGetItemsOperationCompleted(object arg) {
            if ((this.DatastoreGetItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Errors are delivered through the event args instead of being thrown.
                this.DatastoreGetItemsCompleted(this, new DatastoreGetItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Credentials-only call for the country list.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/DatastoreGetCountries", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DatastoreGetCountriesResult DatastoreGetCountries(ApiCredentials credentials) {
            // A single credentials argument, matching the signature.
            object[] results = this.Invoke("DatastoreGetCountries", new object[] {
                        credentials});
            // Casts element 0 to the countries result type.
            return ((DatastoreGetCountriesResult)(results[0]));
        }
        
        /// <remarks/>
        public void DatastoreGetCountriesAsync(ApiCredentials credentials) {
            // Forwards with a null userState.
            this.DatastoreGetCountriesAsync(credentials, null);
        }
        
        /// <remarks/>
        public void DatastoreGetCountriesAsync(ApiCredentials credentials, object userState) {
            // Caches this operation's callback on first use.
            if ((this.DatastoreGetCountriesOperationCompleted == null)) {
                this.DatastoreGetCountriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDatastoreGetCountriesOperationCompleted);
            }
            // Sends only the credentials and returns immediately.
            this.InvokeAsync("DatastoreGetCountries", new object[] {
                        credentials}, this.DatastoreGetCountriesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the country list.
        /// </summary>
        private void OnDatastoreGetCountriesOperationCompleted(object arg) {
            if ((this.DatastoreGetCountriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Without a subscriber, this line never runs and the result is discarded.
                this.DatastoreGetCountriesCompleted(this, new DatastoreGetCountriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call asking for a notification count for one user identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/NotificationGetCount", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NotificationGetCountResult NotificationGetCount(ApiCredentials credentials, System.Guid userId) {
            // The user identifier is sent alongside the credentials; the two are separate
            // parameters and are not checked against each other here.
            object[] results = this.Invoke("NotificationGetCount", new object[] {
                        credentials,
                        userId});
            // Element 0 holds the count result.
            return ((NotificationGetCountResult)(results[0]));
        }
        
        /// <remarks/>
        public void NotificationGetCountAsync(ApiCredentials credentials, System.Guid userId) {
            // Forwards with a null userState.
            this.NotificationGetCountAsync(credentials, userId, null);
        }
        
        /// <remarks/>
        public void NotificationGetCountAsync(ApiCredentials credentials, System.Guid userId, object userState) {
            // One callback per client for all async count requests.
            if ((this.NotificationGetCountOperationCompleted == null)) {
                this.NotificationGetCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNotificationGetCountOperationCompleted);
            }
            // Useful for polling from a UI: the completion is posted back to the context that made
            // the call.
            this.InvokeAsync("NotificationGetCount", new object[] {
                        credentials,
                        userId}, this.NotificationGetCountOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for notification counts.
        /// </summary>
        private void OnNotificationGetCountOperationCompleted(object arg) {
            if ((this.NotificationGetCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers receive Error and Cancelled together with the count and must check
                // them first.
                this.NotificationGetCountCompleted(this, new NotificationGetCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call taking a user identifier and an activity identifier, in that order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/NotificationMarkAsRead", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NotificationMarkAsReadResult NotificationMarkAsRead(ApiCredentials credentials, System.Guid userId, System.Guid activityId) {
            // The two Guid parameters have the same type, so swapping userId and activityId would
            // compile and only show up as wrong behavior on the server.
            object[] results = this.Invoke("NotificationMarkAsRead", new object[] {
                        credentials,
                        userId,
                        activityId});
            // Casts element 0 to the mark-as-read result type.
            return ((NotificationMarkAsReadResult)(results[0]));
        }
        
        /// <remarks/>
        public void NotificationMarkAsReadAsync(ApiCredentials credentials, System.Guid userId, System.Guid activityId) {
            // Forwards with a null userState.
            this.NotificationMarkAsReadAsync(credentials, userId, activityId, null);
        }
        
        /// <remarks/>
        public void NotificationMarkAsReadAsync(ApiCredentials credentials, System.Guid userId, System.Guid activityId, object userState) {
            // Creates the callback once and reuses it.
            if ((this.NotificationMarkAsReadOperationCompleted == null)) {
                this.NotificationMarkAsReadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNotificationMarkAsReadOperationCompleted);
            }
            // Argument order userId then activityId must match the blocking method's signature.
            this.InvokeAsync("NotificationMarkAsRead", new object[] {
                        credentials,
                        userId,
                        activityId}, this.NotificationMarkAsReadOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the mark-as-read operation.
        /// </summary>
        private void OnNotificationMarkAsReadOperationCompleted(object arg) {
            if ((this.NotificationMarkAsReadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the caller's userState back so a caller can tell which activity the
                // completion refers to.
                this.NotificationMarkAsReadCompleted(this, new NotificationMarkAsReadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call listing notifications for one user identifier.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/NotificationsGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NotificationsGetResult NotificationsGet(ApiCredentials credentials, System.Guid userId) {
            // The credentials come first and the user identifier second, in declared order.
            object[] results = this.Invoke("NotificationsGet", new object[] {
                        credentials,
                        userId});
            // Element 0 is the notifications result.
            return ((NotificationsGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void NotificationsGetAsync(ApiCredentials credentials, System.Guid userId) {
            // Forwards with a null userState.
            this.NotificationsGetAsync(credentials, userId, null);
        }
        
        /// <remarks/>
        public void NotificationsGetAsync(ApiCredentials credentials, System.Guid userId, object userState) {
            // Lazily creates the callback for this operation.
            if ((this.NotificationsGetOperationCompleted == null)) {
                this.NotificationsGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNotificationsGetOperationCompleted);
            }
            // Returns at once; the list arrives later through the cached callback.
            this.InvokeAsync("NotificationsGet", new object[] {
                        credentials,
                        userId}, this.NotificationsGetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for notification lists.
        /// </summary>
        private void OnNotificationsGetOperationCompleted(object arg) {
            if ((this.NotificationsGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes all completion data unchanged into the typed event args.
                this.NotificationsGetCompleted(this, new NotificationsGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped literal call with five parameters; only connectToActivityId is marked nullable,
        /// so leaving it null sends an explicit nil element, while null settings, followUp or
        /// fieldValues are simply left out.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityCreate", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityCreateResult ActivityCreate(ApiCredentials credentials, PvActivitySettingsData settings, PvActivityFollowUpData followUp, PvFieldValueData[] fieldValues, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.Guid> connectToActivityId) {
            // The five arguments are serialized by position, so the order here must stay settings,
            // followUp, fieldValues, connectToActivityId after the credentials.
            object[] results = this.Invoke("ActivityCreate", new object[] {
                        credentials,
                        settings,
                        followUp,
                        fieldValues,
                        connectToActivityId});
            // Element 0 is the creation result, which is where the server's response for the new
            // activity comes back.
            return ((ActivityCreateResult)(results[0]));
        }
        
        /// <remarks/>
        public void ActivityCreateAsync(ApiCredentials credentials, PvActivitySettingsData settings, PvActivityFollowUpData followUp, PvFieldValueData[] fieldValues, System.Nullable<System.Guid> connectToActivityId) {
            // Forwards with a null userState, leaving this creation call anonymous among
            // overlapping ones.
            this.ActivityCreateAsync(credentials, settings, followUp, fieldValues, connectToActivityId, null);
        }
        
        /// <remarks/>
        public void ActivityCreateAsync(ApiCredentials credentials, PvActivitySettingsData settings, PvActivityFollowUpData followUp, PvFieldValueData[] fieldValues, System.Nullable<System.Guid> connectToActivityId, object userState) {
            // The callback is built on the first async create and kept for every later one.
            if ((this.ActivityCreateOperationCompleted == null)) {
                this.ActivityCreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityCreateOperationCompleted);
            }
            // Serialization of these five values uses the blocking ActivityCreate method's
            // signature and attributes, found through this name string, including the nil handling
            // of connectToActivityId.
            this.InvokeAsync("ActivityCreate", new object[] {
                        credentials,
                        settings,
                        followUp,
                        fieldValues,
                        connectToActivityId}, this.ActivityCreateOperationCompleted, userState);
        }
    }
}
