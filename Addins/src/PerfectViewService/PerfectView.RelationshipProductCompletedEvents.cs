#pragma warning disable 1591

namespace Addins.PerfectViewService
{
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Subscribers live in the field relationshipSearchByNameCompletedHandler as one immutable multicast delegate. Add and remove
        /// replace that field with a compare-and-exchange retry loop instead of a lock, so two
        /// threads subscribing or unsubscribing at once cannot silently drop each other's change.
        /// </summary>
        public event RelationshipSearchByNameCompletedEventHandler RelationshipSearchByNameCompleted
        {
            // Runs for every += on the event, with value as the handler being subscribed. The
            // accessor returns nothing, so a caller cannot see how many attempts the loop needed
            // before its handler was stored.
            add
            {
                // This first snapshot is a plain read with no lock or barrier. If it is stale, the
                // first exchange fails and returns the current value, and the loop starts again
                // from that value, so a stale read costs one extra pass and loses nothing.
                RelationshipSearchByNameCompletedEventHandler a = this.relationshipSearchByNameCompletedHandler;
                // b holds the snapshot that the current attempt builds on. It is also the
                // comparand given to CompareExchange, so it must stay fixed between the combine
                // and the exchange.
                RelationshipSearchByNameCompletedEventHandler b;
                do
                {
                    // The next attempt starts from a, which is the value the last exchange
                    // returned, and not from a new read of the field. This saves a second read
                    // that another thread could change again.
                    b = a;
                    // Combine puts value's invocation list after b's in a new delegate and leaves
                    // b unchanged. When b is null (no subscribers yet), Combine returns value
                    // itself. The cast is needed because Combine is typed as Delegate. Example: b
                    // = [H1] and value = H2 give c = [H1, H2].
                    RelationshipSearchByNameCompletedEventHandler c = ((RelationshipSearchByNameCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // CompareExchange writes c only when relationshipSearchByNameCompletedHandler still references b, and it returns
                    // whatever it found there. If another thread got in first, that newer list
                    // becomes the next snapshot and the combine is redone on top of it. The casts
                    // to object in the loop test force a reference comparison. The delegate ==
                    // operator compares invocation lists by content, so an equal but different
                    // list would end the loop even though c was never stored.
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationshipSearchByNameCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            // Runs for every -= on the event. It uses the same snapshot and retry steps as add,
            // but builds the new list with Delegate.Remove instead of Delegate.Combine.
            remove
            {
                // Starting snapshot for the removal. It may already be out of date, and the
                // exchange below finds that out.
                RelationshipSearchByNameCompletedEventHandler a = this.relationshipSearchByNameCompletedHandler;
                RelationshipSearchByNameCompletedEventHandler b;
                do
                {
                    b = a;
                    // Remove takes the last occurrence of value's invocation list out of b and
                    // returns a new delegate. It returns b itself when nothing matches, and null
                    // when no handler is left. Example: b = [H1, H2, H1] and value = H1 give [H1,
                    // H2]; b = [H1] and value = H1 give null.
                    RelationshipSearchByNameCompletedEventHandler c = ((RelationshipSearchByNameCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    // The same guard as in add keeps a subscription that happens at the same time.
                    // Say this thread read [H1, H2] to remove H1, and another thread then stored
                    // [H1, H2, H3]. The exchange fails and returns [H1, H2, H3], and the retry
                    // stores [H2, H3], so H3 is kept.
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationshipSearchByNameCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Stores its handlers in relationshipSearchByFieldCompletedHandler and follows the same lock-free combine, exchange and retry
        /// pattern as RelationshipSearchByNameCompleted.
        /// </summary>
        public event RelationshipSearchByFieldCompletedEventHandler RelationshipSearchByFieldCompleted
        {
            add
            {
                // Until someone subscribes, relationshipSearchByFieldCompletedHandler is null.
                // Combine treats a null first argument as an empty list, so the first += needs no
                // special case.
                RelationshipSearchByFieldCompletedEventHandler a = this.relationshipSearchByFieldCompletedHandler;
                RelationshipSearchByFieldCompletedEventHandler b;
                do
                {
                    b = a;
                    // Contention trace: this thread reads [H1] and builds [H1, H2]. Meanwhile
                    // another thread stores [H1, H3]. The exchange below fails and returns [H1,
                    // H3], and the next pass builds and stores [H1, H3, H2].
                    RelationshipSearchByFieldCompletedEventHandler c = ((RelationshipSearchByFieldCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationshipSearchByFieldCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                RelationshipSearchByFieldCompletedEventHandler a = this.relationshipSearchByFieldCompletedHandler;
                RelationshipSearchByFieldCompletedEventHandler b;
                do
                {
                    b = a;
                    // value may itself be a multicast delegate. Remove then takes out its whole
                    // list only where that list appears as one unbroken run in b.
                    RelationshipSearchByFieldCompletedEventHandler c = ((RelationshipSearchByFieldCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationshipSearchByFieldCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by relationshipGetMarksCompletedHandler. Subscribing and unsubscribing use the same compare-and-exchange loop, so
        /// concurrent callers never overwrite each other's list.
        /// </summary>
        public event RelationshipGetMarksCompletedEventHandler RelationshipGetMarksCompleted
        {
            add
            {
                // Snapshot of relationshipGetMarksCompletedHandler. Only the exchange below ever
                // writes the field in this accessor.
                RelationshipGetMarksCompletedEventHandler a = this.relationshipGetMarksCompletedHandler;
                RelationshipGetMarksCompletedEventHandler b;
                do
                {
                    b = a;
                    // c is seen only by this thread until the exchange publishes it, so building
                    // it needs no synchronization. If the exchange fails, c is thrown away unseen.
                    RelationshipGetMarksCompletedEventHandler c = ((RelationshipGetMarksCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationshipGetMarksCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                RelationshipGetMarksCompletedEventHandler a = this.relationshipGetMarksCompletedHandler;
                RelationshipGetMarksCompletedEventHandler b;
                do
                {
                    b = a;
                    // With no subscribers b is null, and Remove(null, value) returns null. The
                    // exchange then writes null over null and the loop ends after one pass, so
                    // unsubscribing from an empty event is not an error.
                    RelationshipGetMarksCompletedEventHandler c = ((RelationshipGetMarksCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationshipGetMarksCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by productGroupGetCompletedHandler with the same retry loop. Each add creates a new delegate, so a reader
        /// holding the previous list keeps a consistent copy.
        /// </summary>
        public event ProductGroupGetCompletedEventHandler ProductGroupGetCompleted
        {
            add
            {
                // Snapshot of productGroupGetCompletedHandler for the first attempt.
                ProductGroupGetCompletedEventHandler a = this.productGroupGetCompletedHandler;
                ProductGroupGetCompletedEventHandler b;
                do
                {
                    b = a;
                    ProductGroupGetCompletedEventHandler c = ((ProductGroupGetCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // CompareExchange returns the field's old value whether or not it wrote c.
                    // Comparing that return value with b is the only way the loop learns whether c
                    // was stored.
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGroupGetCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ProductGroupGetCompletedEventHandler a = this.productGroupGetCompletedHandler;
                ProductGroupGetCompletedEventHandler b;
                do
                {
                    b = a;
                    // The new list is built from b alone. Handlers another thread adds after the
                    // snapshot are only seen if the exchange fails and the loop rebuilds.
                    ProductGroupGetCompletedEventHandler c = ((ProductGroupGetCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGroupGetCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by productGroupGetAllCompletedHandler. Duplicate subscriptions are kept, and each removal takes out only the
        /// most recent one.
        /// </summary>
        public event ProductGroupGetAllCompletedEventHandler ProductGroupGetAllCompleted
        {
            add
            {
                // Snapshot of productGroupGetAllCompletedHandler. The field may hold the same
                // handler more than once.
                ProductGroupGetAllCompletedEventHandler a = this.productGroupGetAllCompletedHandler;
                ProductGroupGetAllCompletedEventHandler b;
                do
                {
                    b = a;
                    // Combine never checks for duplicates. Adding H to [H] gives [H, H], and
                    // raising the event then calls H twice.
                    ProductGroupGetAllCompletedEventHandler c = ((ProductGroupGetAllCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGroupGetAllCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ProductGroupGetAllCompletedEventHandler a = this.productGroupGetAllCompletedHandler;
                ProductGroupGetAllCompletedEventHandler b;
                do
                {
                    b = a;
                    // Example of removing one copy: b = [H, G, H] and value = H give [H, G]. The
                    // earlier H keeps its place ahead of G.
                    ProductGroupGetAllCompletedEventHandler c = ((ProductGroupGetAllCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGroupGetAllCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by productGetCompletedHandler with the same lock-free add and remove. Removing a handler that was never
        /// added changes nothing.
        /// </summary>
        public event ProductGetCompletedEventHandler ProductGetCompleted
        {
            add
            {
                // Snapshot of productGetCompletedHandler for the first attempt.
                ProductGetCompletedEventHandler a = this.productGetCompletedHandler;
                ProductGetCompletedEventHandler b;
                do
                {
                    b = a;
                    // The new handler goes after every handler already in b, so handlers run in
                    // the order they were subscribed.
                    ProductGetCompletedEventHandler c = ((ProductGetCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGetCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ProductGetCompletedEventHandler a = this.productGetCompletedHandler;
                ProductGetCompletedEventHandler b;
                do
                {
                    b = a;
                    // Delegate matching compares target object and method, not delegate instances.
                    // So a -= with a newly created delegate for the same method on the same object
                    // removes the entry added earlier.
                    ProductGetCompletedEventHandler c = ((ProductGetCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGetCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by productGetAllCompletedHandler. The loop repeats until the field still holds the snapshot the new list
        /// was built from.
        /// </summary>
        public event ProductGetAllCompletedEventHandler ProductGetAllCompleted
        {
            add
            {
                // Snapshot of productGetAllCompletedHandler. Each pass of the loop replaces it
                // with the value the exchange returned.
                ProductGetAllCompletedEventHandler a = this.productGetAllCompletedHandler;
                ProductGetAllCompletedEventHandler b;
                do
                {
                    b = a;
                    // Each pass builds c again from the latest snapshot. A c from a failed attempt
                    // is dropped, and no reader of the field ever sees it.
                    ProductGetAllCompletedEventHandler c = ((ProductGetAllCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGetAllCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ProductGetAllCompletedEventHandler a = this.productGetAllCompletedHandler;
                ProductGetAllCompletedEventHandler b;
                do
                {
                    b = a;
                    // Removal follows the same rebuild-on-failure rule as add. A removal and a
                    // subscription that run at the same time both end up in the stored list.
                    ProductGetAllCompletedEventHandler c = ((ProductGetAllCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGetAllCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by productGetAllByGroupCompletedHandler with the same compare-and-exchange pattern. The field becomes null when
        /// its last handler is removed.
        /// </summary>
        public event ProductGetAllByGroupCompletedEventHandler ProductGetAllByGroupCompleted
        {
            add
            {
                // Snapshot of productGetAllByGroupCompletedHandler. It is null before the first
                // subscription and again after the last removal.
                ProductGetAllByGroupCompletedEventHandler a = this.productGetAllByGroupCompletedHandler;
                ProductGetAllByGroupCompletedEventHandler b;
                do
                {
                    b = a;
                    ProductGetAllByGroupCompletedEventHandler c = ((ProductGetAllByGroupCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // The first subscription after the field went back to null stores value
                    // directly, because Combine(null, value) returns value.
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGetAllByGroupCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ProductGetAllByGroupCompletedEventHandler a = this.productGetAllByGroupCompletedHandler;
                ProductGetAllByGroupCompletedEventHandler b;
                do
                {
                    b = a;
                    // When b holds only value, Remove returns null and the exchange stores null.
                    // Any code that reads productGetAllByGroupCompletedHandler must therefore
                    // check for null before invoking it.
                    ProductGetAllByGroupCompletedEventHandler c = ((ProductGetAllByGroupCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.productGetAllByGroupCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by attachmentGetCompletedHandler. Add and remove retry on contention rather than blocking.
        /// </summary>
        public event AttachmentGetCompletedEventHandler AttachmentGetCompleted
        {
            add
            {
                // Snapshot of attachmentGetCompletedHandler for the first attempt.
                AttachmentGetCompletedEventHandler a = this.attachmentGetCompletedHandler;
                AttachmentGetCompletedEventHandler b;
                do
                {
                    b = a;
                    AttachmentGetCompletedEventHandler c = ((AttachmentGetCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // The loop has no upper limit on attempts. But every failed exchange means
                    // another thread's add or remove was stored, so at least one thread always
                    // makes progress.
                    a = System.Threading.Interlocked.CompareExchange(ref this.attachmentGetCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                AttachmentGetCompletedEventHandler a = this.attachmentGetCompletedHandler;
                AttachmentGetCompletedEventHandler b;
                do
                {
                    b = a;
                    // Taking out a handler that is not in b returns b unchanged. The exchange then
                    // writes the same reference back, and the field is left as it was.
                    AttachmentGetCompletedEventHandler c = ((AttachmentGetCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.attachmentGetCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by attachmentGetGoogleDocsUrlCompletedHandler with the same combine, exchange and retry accessors as the events above.
        /// </summary>
        public event AttachmentGetGoogleDocsUrlCompletedEventHandler AttachmentGetGoogleDocsUrlCompleted
        {
            add
            {
                // Snapshot of attachmentGetGoogleDocsUrlCompletedHandler for the first attempt.
                AttachmentGetGoogleDocsUrlCompletedEventHandler a = this.attachmentGetGoogleDocsUrlCompletedHandler;
                AttachmentGetGoogleDocsUrlCompletedEventHandler b;
                do
                {
                    b = a;
                    // A multicast value is added in one step. Subscribing [H1, H2] to [H0] gives
                    // [H0, H1, H2] in a single exchange.
                    AttachmentGetGoogleDocsUrlCompletedEventHandler c = ((AttachmentGetGoogleDocsUrlCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.attachmentGetGoogleDocsUrlCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                AttachmentGetGoogleDocsUrlCompletedEventHandler a = this.attachmentGetGoogleDocsUrlCompletedHandler;
                AttachmentGetGoogleDocsUrlCompletedEventHandler b;
                do
                {
                    b = a;
                    // The same multicast value comes out only where H1 and H2 sit next to each
                    // other in that order. From [H1, H0, H2] nothing is removed, and the list
                    // stays as it was.
                    AttachmentGetGoogleDocsUrlCompletedEventHandler c = ((AttachmentGetGoogleDocsUrlCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.attachmentGetGoogleDocsUrlCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by datastoreGetItemsCompletedHandler. A null handler passed to add or remove leaves the stored list unchanged.
        /// </summary>
        public event DatastoreGetItemsCompletedEventHandler DatastoreGetItemsCompleted
        {
            add
            {
                // Snapshot of datastoreGetItemsCompletedHandler for the first attempt.
                DatastoreGetItemsCompletedEventHandler a = this.datastoreGetItemsCompletedHandler;
                DatastoreGetItemsCompletedEventHandler b;
                do
                {
                    b = a;
                    // Combine(b, null) returns b, so c is the same object as b. When no other
                    // thread interferes, the exchange writes b back and the loop ends after one
                    // pass.
                    DatastoreGetItemsCompletedEventHandler c = ((DatastoreGetItemsCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.datastoreGetItemsCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                DatastoreGetItemsCompletedEventHandler a = this.datastoreGetItemsCompletedHandler;
                DatastoreGetItemsCompletedEventHandler b;
                do
                {
                    b = a;
                    // Remove(b, null) also returns b, so a null unsubscribe goes through one
                    // harmless exchange, just like a null subscribe.
                    DatastoreGetItemsCompletedEventHandler c = ((DatastoreGetItemsCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.datastoreGetItemsCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by datastoreGetCountriesCompletedHandler with the same retry loop. The comparison is by reference, not by delegate
        /// equality.
        /// </summary>
        public event DatastoreGetCountriesCompletedEventHandler DatastoreGetCountriesCompleted
        {
            add
            {
                // Snapshot of datastoreGetCountriesCompletedHandler for the first attempt.
                DatastoreGetCountriesCompletedEventHandler a = this.datastoreGetCountriesCompletedHandler;
                DatastoreGetCountriesCompletedEventHandler b;
                do
                {
                    b = a;
                    DatastoreGetCountriesCompletedEventHandler c = ((DatastoreGetCountriesCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // If the field has gone back to the very object read into b, the exchange
                    // succeeds. The result is still right, because a delegate's invocation list
                    // never changes once it is created.
                    a = System.Threading.Interlocked.CompareExchange(ref this.datastoreGetCountriesCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                DatastoreGetCountriesCompletedEventHandler a = this.datastoreGetCountriesCompletedHandler;
                DatastoreGetCountriesCompletedEventHandler b;
                do
                {
                    b = a;
                    // The result depends only on b and value. Retrying with a newer snapshot
                    // always gives a removal that matches the field's current content.
                    DatastoreGetCountriesCompletedEventHandler c = ((DatastoreGetCountriesCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.datastoreGetCountriesCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by notificationGetCountCompletedHandler. Concurrent subscribe and unsubscribe calls are merged through the
        /// compare-and-exchange loop.
        /// </summary>
        public event NotificationGetCountCompletedEventHandler NotificationGetCountCompleted
        {
            add
            {
                // Snapshot of notificationGetCountCompletedHandler for the first attempt.
                NotificationGetCountCompletedEventHandler a = this.notificationGetCountCompletedHandler;
                NotificationGetCountCompletedEventHandler b;
                do
                {
                    b = a;
                    NotificationGetCountCompletedEventHandler c = ((NotificationGetCountCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // An add and a remove at the same time on [H1, H2]: one thread adds H3 while
                    // another removes H1. If the add wins, the remove retries on [H1, H2, H3]. If
                    // the remove wins, the add retries on [H2]. Either way the field ends as [H2,
                    // H3].
                    a = System.Threading.Interlocked.CompareExchange(ref this.notificationGetCountCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                NotificationGetCountCompletedEventHandler a = this.notificationGetCountCompletedHandler;
                NotificationGetCountCompletedEventHandler b;
                do
                {
                    b = a;
                    // This is the remove side of the merge above. Its retry reuses the exchange's
                    // return value as the next b.
                    NotificationGetCountCompletedEventHandler c = ((NotificationGetCountCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.notificationGetCountCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by notificationMarkAsReadCompletedHandler with the same lock-free accessors. A handler added twice must be removed
        /// twice.
        /// </summary>
        public event NotificationMarkAsReadCompletedEventHandler NotificationMarkAsReadCompleted
        {
            add
            {
                // Snapshot of notificationMarkAsReadCompletedHandler for the first attempt.
                NotificationMarkAsReadCompletedEventHandler a = this.notificationMarkAsReadCompletedHandler;
                NotificationMarkAsReadCompletedEventHandler b;
                do
                {
                    b = a;
                    // Every += adds one more entry, even for a handler already present. So [H]
                    // becomes [H, H].
                    NotificationMarkAsReadCompletedEventHandler c = ((NotificationMarkAsReadCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.notificationMarkAsReadCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                NotificationMarkAsReadCompletedEventHandler a = this.notificationMarkAsReadCompletedHandler;
                NotificationMarkAsReadCompletedEventHandler b;
                do
                {
                    b = a;
                    // Every -= takes out exactly one occurrence. From [H, H], one removal leaves
                    // [H], and a second leaves null.
                    NotificationMarkAsReadCompletedEventHandler c = ((NotificationMarkAsReadCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.notificationMarkAsReadCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by notificationsGetCompletedHandler. Each successful exchange publishes a complete new list, never a partly
        /// built one.
        /// </summary>
        public event NotificationsGetCompletedEventHandler NotificationsGetCompleted
        {
            add
            {
                // Snapshot of notificationsGetCompletedHandler for the first attempt.
                NotificationsGetCompletedEventHandler a = this.notificationsGetCompletedHandler;
                NotificationsGetCompletedEventHandler b;
                do
                {
                    b = a;
                    NotificationsGetCompletedEventHandler c = ((NotificationsGetCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // Interlocked.CompareExchange acts as a full memory barrier. A thread that
                    // later reads the field and sees c also sees c fully built.
                    a = System.Threading.Interlocked.CompareExchange(ref this.notificationsGetCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                NotificationsGetCompletedEventHandler a = this.notificationsGetCompletedHandler;
                NotificationsGetCompletedEventHandler b;
                do
                {
                    b = a;
                    // The removal is published through the same exchange, so readers see either
                    // the list before the removal or the list after it.
                    NotificationsGetCompletedEventHandler c = ((NotificationsGetCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.notificationsGetCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by activityCreateCompletedHandler with the same retry pattern as RelationshipSearchByNameCompleted.
        /// </summary>
        public event ActivityCreateCompletedEventHandler ActivityCreateCompleted
        {
            add
            {
                // Snapshot of activityCreateCompletedHandler for the first attempt.
                ActivityCreateCompletedEventHandler a = this.activityCreateCompletedHandler;
                ActivityCreateCompletedEventHandler b;
                do
                {
                    b = a;
                    // Combine always puts value after the existing handlers. The handlers
                    // therefore run in the order their exchanges succeeded.
                    ActivityCreateCompletedEventHandler c = ((ActivityCreateCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityCreateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ActivityCreateCompletedEventHandler a = this.activityCreateCompletedHandler;
                ActivityCreateCompletedEventHandler b;
                do
                {
                    b = a;
                    // If another thread changed the field, the removal is computed again on that
                    // newer list.
                    ActivityCreateCompletedEventHandler c = ((ActivityCreateCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityCreateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by activityUpdateCompletedHandler. Removing the only handler leaves the field null.
        /// </summary>
        public event ActivityUpdateCompletedEventHandler ActivityUpdateCompleted
        {
            add
            {
                // Snapshot of activityUpdateCompletedHandler. It is null when the event has no
                // subscribers.
                ActivityUpdateCompletedEventHandler a = this.activityUpdateCompletedHandler;
                ActivityUpdateCompletedEventHandler b;
                do
                {
                    b = a;
                    // After the last handler was removed and the field went back to null, the next
                    // += acts as a first subscription and stores value itself.
                    ActivityUpdateCompletedEventHandler c = ((ActivityUpdateCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityUpdateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ActivityUpdateCompletedEventHandler a = this.activityUpdateCompletedHandler;
                ActivityUpdateCompletedEventHandler b;
                do
                {
                    b = a;
                    // With b = [H] and value = H, Remove returns null. That null becomes the new
                    // value of activityUpdateCompletedHandler.
                    ActivityUpdateCompletedEventHandler c = ((ActivityUpdateCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityUpdateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by activityFlowCompletedHandler with the same combine, exchange and retry accessors.
        /// </summary>
        public event ActivityFlowCompletedEventHandler ActivityFlowCompleted
        {
            add
            {
                // Snapshot of activityFlowCompletedHandler for the first attempt.
                ActivityFlowCompletedEventHandler a = this.activityFlowCompletedHandler;
                ActivityFlowCompletedEventHandler b;
                do
                {
                    b = a;
                    ActivityFlowCompletedEventHandler c = ((ActivityFlowCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // The generic overload of CompareExchange is used here. Its result needs no
                    // cast from object, and a and b keep the event's own handler type.
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityFlowCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ActivityFlowCompletedEventHandler a = this.activityFlowCompletedHandler;
                ActivityFlowCompletedEventHandler b;
                do
                {
                    b = a;
                    // The cast only narrows Remove's Delegate result back to the event's type.
                    // Both inputs have that type, or are null, so the cast holds.
                    ActivityFlowCompletedEventHandler c = ((ActivityFlowCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityFlowCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by activityCloseCompletedHandler. A lost race is retried against the value another thread stored.
        /// </summary>
        public event ActivityCloseCompletedEventHandler ActivityCloseCompleted
        {
            add
            {
                // Snapshot of activityCloseCompletedHandler for the first attempt.
                ActivityCloseCompletedEventHandler a = this.activityCloseCompletedHandler;
                ActivityCloseCompletedEventHandler b;
                do
                {
                    b = a;
                    ActivityCloseCompletedEventHandler c = ((ActivityCloseCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // Three threads adding H1, H2 and H3 to an empty field at once: one exchange
                    // succeeds per round and the others retry. The final list holds all three, in
                    // the order their exchanges succeeded.
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityCloseCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ActivityCloseCompletedEventHandler a = this.activityCloseCompletedHandler;
                ActivityCloseCompletedEventHandler b;
                do
                {
                    b = a;
                    // A failed exchange here means a newer list is in the field. The retry removes
                    // value from that newer list, so handlers added meanwhile are kept.
                    ActivityCloseCompletedEventHandler c = ((ActivityCloseCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityCloseCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by activityAddAttachmentCompletedHandler with the same lock-free add and remove.
        /// </summary>
        public event ActivityAddAttachmentCompletedEventHandler ActivityAddAttachmentCompleted
        {
            add
            {
                // Snapshot of activityAddAttachmentCompletedHandler for the first attempt.
                ActivityAddAttachmentCompletedEventHandler a = this.activityAddAttachmentCompletedHandler;
                ActivityAddAttachmentCompletedEventHandler b;
                do
                {
                    b = a;
                    // Builds the candidate list for this attempt. It is published only if the
                    // field still holds b.
                    ActivityAddAttachmentCompletedEventHandler c = ((ActivityAddAttachmentCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityAddAttachmentCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ActivityAddAttachmentCompletedEventHandler a = this.activityAddAttachmentCompletedHandler;
                ActivityAddAttachmentCompletedEventHandler b;
                do
                {
                    b = a;
                    // If value is not in b, the stored list is left unchanged, even after the
                    // exchange.
                    ActivityAddAttachmentCompletedEventHandler c = ((ActivityAddAttachmentCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityAddAttachmentCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by activityDeleteAttachmentCompletedHandler. Removal drops the last matching occurrence and leaves earlier ones in
        /// place.
        /// </summary>
        public event ActivityDeleteAttachmentCompletedEventHandler ActivityDeleteAttachmentCompleted
        {
            add
            {
                // Snapshot of activityDeleteAttachmentCompletedHandler for the first attempt.
                ActivityDeleteAttachmentCompletedEventHandler a = this.activityDeleteAttachmentCompletedHandler;
                ActivityDeleteAttachmentCompletedEventHandler b;
                do
                {
                    b = a;
                    // A handler subscribed twice appears twice in c. Removing it once leaves one
                    // copy behind.
                    ActivityDeleteAttachmentCompletedEventHandler c = ((ActivityDeleteAttachmentCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityDeleteAttachmentCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ActivityDeleteAttachmentCompletedEventHandler a = this.activityDeleteAttachmentCompletedHandler;
                ActivityDeleteAttachmentCompletedEventHandler b;
                do
                {
                    b = a;
                    // Example: b = [H1, H2, H1] and value = H1 give [H1, H2]. Only the last H1 is
                    // dropped, and the first keeps its place ahead of H2.
                    ActivityDeleteAttachmentCompletedEventHandler c = ((ActivityDeleteAttachmentCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityDeleteAttachmentCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by activityAddNoteCompletedHandler with the same compare-and-exchange loop as the events above.
        /// </summary>
        public event ActivityAddNoteCompletedEventHandler ActivityAddNoteCompleted
        {
            add
            {
                // Snapshot of activityAddNoteCompletedHandler for the first attempt.
                ActivityAddNoteCompletedEventHandler a = this.activityAddNoteCompletedHandler;
                ActivityAddNoteCompletedEventHandler b;
                do
                {
                    b = a;
                    // A new delegate is created on each pass. The one held in b is never changed,
                    // so a reader holding b can still invoke it.
                    ActivityAddNoteCompletedEventHandler c = ((ActivityAddNoteCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityAddNoteCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                ActivityAddNoteCompletedEventHandler a = this.activityAddNoteCompletedHandler;
                ActivityAddNoteCompletedEventHandler b;
                do
                {
                    b = a;
                    // Gives b without value, or b unchanged when value is not present.
                    ActivityAddNoteCompletedEventHandler c = ((ActivityAddNoteCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.activityAddNoteCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by relationCreateCompletedHandler. Duplicates and null handlers are treated as described for
        /// RelationshipSearchByNameCompleted.
        /// </summary>
        public event RelationCreateCompletedEventHandler RelationCreateCompleted
        {
            add
            {
                // Snapshot of relationCreateCompletedHandler for the first attempt.
                RelationCreateCompletedEventHandler a = this.relationCreateCompletedHandler;
                RelationCreateCompletedEventHandler b;
                do
                {
                    b = a;
                    // The new handler goes at the end of the list. The exchange below publishes it
                    // only against an unchanged field.
                    RelationCreateCompletedEventHandler c = ((RelationCreateCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationCreateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                RelationCreateCompletedEventHandler a = this.relationCreateCompletedHandler;
                RelationCreateCompletedEventHandler b;
                do
                {
                    b = a;
                    // Removes the last occurrence of value. Retries rebuild this result from the
                    // newer list the exchange returned.
                    RelationCreateCompletedEventHandler c = ((RelationCreateCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationCreateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by relationUpdateCompletedHandler with the same retry accessors.
        /// </summary>
        public event RelationUpdateCompletedEventHandler RelationUpdateCompleted
        {
            add
            {
                // Snapshot of relationUpdateCompletedHandler for the first attempt.
                RelationUpdateCompletedEventHandler a = this.relationUpdateCompletedHandler;
                RelationUpdateCompletedEventHandler b;
                do
                {
                    b = a;
                    // When b is null, c is value itself. Otherwise c is a new delegate with value
                    // after b's handlers.
                    RelationUpdateCompletedEventHandler c = ((RelationUpdateCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationUpdateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                RelationUpdateCompletedEventHandler a = this.relationUpdateCompletedHandler;
                RelationUpdateCompletedEventHandler b;
                do
                {
                    b = a;
                    // If value is the only handler, the result is null and the exchange clears
                    // relationUpdateCompletedHandler.
                    RelationUpdateCompletedEventHandler c = ((RelationUpdateCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationUpdateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by relationAddAttachmentCompletedHandler. Subscribing never mutates the existing delegate; it swaps in a new one.
        /// </summary>
        public event RelationAddAttachmentCompletedEventHandler RelationAddAttachmentCompleted
        {
            add
            {
                // Snapshot of relationAddAttachmentCompletedHandler for the first attempt.
                RelationAddAttachmentCompletedEventHandler a = this.relationAddAttachmentCompletedHandler;
                RelationAddAttachmentCompletedEventHandler b;
                do
                {
                    b = a;
                    // Because the existing delegate is never changed, a reader that already took b
                    // keeps invoking that old list even after c is stored.
                    RelationAddAttachmentCompletedEventHandler c = ((RelationAddAttachmentCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationAddAttachmentCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                RelationAddAttachmentCompletedEventHandler a = this.relationAddAttachmentCompletedHandler;
                RelationAddAttachmentCompletedEventHandler b;
                do
                {
                    b = a;
                    // The exchange below succeeds only against the exact object read into b.
                    RelationAddAttachmentCompletedEventHandler c = ((RelationAddAttachmentCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationAddAttachmentCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by relationDeleteAttachmentCompletedHandler with the same lock-free subscribe and unsubscribe.
        /// </summary>
        public event RelationDeleteAttachmentCompletedEventHandler RelationDeleteAttachmentCompleted
        {
            add
            {
                // Snapshot of relationDeleteAttachmentCompletedHandler for the first attempt.
                RelationDeleteAttachmentCompletedEventHandler a = this.relationDeleteAttachmentCompletedHandler;
                RelationDeleteAttachmentCompletedEventHandler b;
                do
                {
                    b = a;
                    // A combine with no other thread interfering finishes in one pass. Each pass
                    // under contention rebuilds c from the field's newer value.
                    RelationDeleteAttachmentCompletedEventHandler c = ((RelationDeleteAttachmentCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationDeleteAttachmentCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                RelationDeleteAttachmentCompletedEventHandler a = this.relationDeleteAttachmentCompletedHandler;
                RelationDeleteAttachmentCompletedEventHandler b;
                do
                {
                    b = a;
                    // Unsubscribing a handler that is not present returns b, and the field keeps
                    // its current list.
                    RelationDeleteAttachmentCompletedEventHandler c = ((RelationDeleteAttachmentCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationDeleteAttachmentCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by relationAddNoteCompletedHandler. The loop ends only once the field still holds the snapshot the new list
        /// was built from.
        /// </summary>
        public event RelationAddNoteCompletedEventHandler RelationAddNoteCompleted
        {
            add
            {
                // Snapshot of relationAddNoteCompletedHandler for the first attempt.
                RelationAddNoteCompletedEventHandler a = this.relationAddNoteCompletedHandler;
                RelationAddNoteCompletedEventHandler b;
                do
                {
                    b = a;
                    RelationAddNoteCompletedEventHandler c = ((RelationAddNoteCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // A successful exchange returns b itself, so the reference test ends the loop.
                    // Any other return value starts a new pass.
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationAddNoteCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                RelationAddNoteCompletedEventHandler a = this.relationAddNoteCompletedHandler;
                RelationAddNoteCompletedEventHandler b;
                do
                {
                    b = a;
                    // The removal works on the newest list the loop has seen. That keeps
                    // concurrent subscriptions from being lost.
                    RelationAddNoteCompletedEventHandler c = ((RelationAddNoteCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationAddNoteCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
        
        /// <summary>
        /// Backed by relationshipCreateCompletedHandler with the same combine, exchange and retry pattern as every other
        /// completion event here.
        /// </summary>
        public event RelationshipCreateCompletedEventHandler RelationshipCreateCompleted
        {
            add
            {
                // Snapshot of relationshipCreateCompletedHandler for the first attempt.
                RelationshipCreateCompletedEventHandler a = this.relationshipCreateCompletedHandler;
                RelationshipCreateCompletedEventHandler b;
                do
                {
                    b = a;
                    RelationshipCreateCompletedEventHandler c = ((RelationshipCreateCompletedEventHandler)(System.Delegate.Combine(b, value)));
                    // The exchange publishes c only if relationshipCreateCompletedHandler still
                    // holds b. If it does not, the returned list becomes the next snapshot.
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationshipCreateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
            remove
            {
                RelationshipCreateCompletedEventHandler a = this.relationshipCreateCompletedHandler;
                RelationshipCreateCompletedEventHandler b;
                do
                {
                    b = a;
                    // Returns null when value was the only handler. The exchange then leaves
                    // relationshipCreateCompletedHandler empty.
                    RelationshipCreateCompletedEventHandler c = ((RelationshipCreateCompletedEventHandler)(System.Delegate.Remove(b, value)));
                    a = System.Threading.Interlocked.CompareExchange(ref this.relationshipCreateCompletedHandler, c, b);
                }
                while ((object)a != (object)b);
            }
        }
    }
}

#pragma warning restore 1591
