namespace Addins.BullhornApi {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Subscription to getUserTemplateMetadataCompleted. Add and remove swap the handler list
        /// held in any without a lock, so handlers can be attached or detached from any thread
        /// while calls complete. Both accessors must name the same field, or a removed handler
        /// keeps firing.
        /// </summary>
        public event getUserTemplateMetadataCompletedEventHandler getUserTemplateMetadataCompleted {
            add {
                // This snapshot may already be stale when the swap runs; the loop below absorbs
                // that rather than trusting it.
                getUserTemplateMetadataCompletedEventHandler handler = this.any;
                getUserTemplateMetadataCompletedEventHandler previous;
                do {
                    // Each pass starts from the value the last exchange found, not from a fresh
                    // read of the field.
                    previous = handler;
                    // Delegates are immutable, so Combine builds a new list and leaves previous
                    // untouched, and code already holding previous still sees a consistent list.
                    // With previous null the result is value itself. With value null the result is
                    // previous, and the swap changes nothing. Adding the same handler twice makes
                    // it run twice.
                    getUserTemplateMetadataCompletedEventHandler updated = ((getUserTemplateMetadataCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // Publishes updated only if any still holds previous, and returns whatever the
                    // field held. A plain assignment could overwrite a concurrent subscriber's
                    // list and lose its handler. The loop exit casts to object so it compares
                    // references, as the exchange does. The delegate == operator compares
                    // invocation lists, so it could report a match for a different but equal
                    // instance whose swap failed. If the field changes and returns to the same
                    // instance in between, the swap still succeeds, which is correct because
                    // updated was built from that instance.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.any, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Mirrors add, using Delegate.Remove in place of Combine.
            remove {
                getUserTemplateMetadataCompletedEventHandler handler = this.any;
                getUserTemplateMetadataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Remove takes out only the last occurrence of value's invocation list, so a
                    // handler added twice needs two removals. A handler that is not subscribed, or
                    // a null value, returns previous unchanged without throwing. Removing the only
                    // handler leaves the field null.
                    getUserTemplateMetadataCompletedEventHandler updated = ((getUserTemplateMetadataCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // A failed exchange means a concurrent add or remove landed first; retrying
                    // from its result keeps both changes.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.any, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free add and remove as getUserTemplateMetadataCompleted, over anz; keep anz
        /// unique to this event so lists of different events never mix.
        /// </summary>
        public event getUserTemplateDataIdsCompletedEventHandler getUserTemplateDataIdsCompleted {
            add {
                getUserTemplateDataIdsCompletedEventHandler handler = this.anz;
                getUserTemplateDataIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    getUserTemplateDataIdsCompletedEventHandler updated = ((getUserTemplateDataIdsCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.anz, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getUserTemplateDataIdsCompletedEventHandler handler = this.anz;
                getUserTemplateDataIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Unsubscribing a handler that was never added leaves anz as it was.
                    getUserTemplateDataIdsCompletedEventHandler updated = ((getUserTemplateDataIdsCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.anz, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aoa.
        /// </summary>
        public event getUserTemplateDataCompletedEventHandler getUserTemplateDataCompleted {
            add {
                getUserTemplateDataCompletedEventHandler handler = this.aoa;
                getUserTemplateDataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // The cast cannot fail, because both operands share this handler type; Combine
                    // throws only on mismatched delegate types.
                    getUserTemplateDataCompletedEventHandler updated = ((getUserTemplateDataCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoa, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getUserTemplateDataCompletedEventHandler handler = this.aoa;
                getUserTemplateDataCompletedEventHandler previous;
                do {
                    previous = handler;
                    getUserTemplateDataCompletedEventHandler updated = ((getUserTemplateDataCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoa, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aob.
        /// </summary>
        public event getClientCorporationTemplateIdsCompletedEventHandler getClientCorporationTemplateIdsCompleted {
            add {
                getClientCorporationTemplateIdsCompletedEventHandler handler = this.aob;
                getClientCorporationTemplateIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    getClientCorporationTemplateIdsCompletedEventHandler updated = ((getClientCorporationTemplateIdsCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aob, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getClientCorporationTemplateIdsCompletedEventHandler handler = this.aob;
                getClientCorporationTemplateIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    getClientCorporationTemplateIdsCompletedEventHandler updated = ((getClientCorporationTemplateIdsCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aob, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aoc.
        /// </summary>
        public event getClientCorporationTemplateMetadataCompletedEventHandler getClientCorporationTemplateMetadataCompleted {
            add {
                getClientCorporationTemplateMetadataCompletedEventHandler handler = this.aoc;
                getClientCorporationTemplateMetadataCompletedEventHandler previous;
                do {
                    previous = handler;
                    getClientCorporationTemplateMetadataCompletedEventHandler updated = ((getClientCorporationTemplateMetadataCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoc, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getClientCorporationTemplateMetadataCompletedEventHandler handler = this.aoc;
                getClientCorporationTemplateMetadataCompletedEventHandler previous;
                do {
                    previous = handler;
                    getClientCorporationTemplateMetadataCompletedEventHandler updated = ((getClientCorporationTemplateMetadataCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoc, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aod.
        /// </summary>
        public event getClientCorporationTemplateDataIdsCompletedEventHandler getClientCorporationTemplateDataIdsCompleted {
            add {
                getClientCorporationTemplateDataIdsCompletedEventHandler handler = this.aod;
                getClientCorporationTemplateDataIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    getClientCorporationTemplateDataIdsCompletedEventHandler updated = ((getClientCorporationTemplateDataIdsCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aod, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getClientCorporationTemplateDataIdsCompletedEventHandler handler = this.aod;
                getClientCorporationTemplateDataIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    // When the last handler is removed, aod becomes null rather than an empty
                    // list.
                    getClientCorporationTemplateDataIdsCompletedEventHandler updated = ((getClientCorporationTemplateDataIdsCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aod, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aoe.
        /// </summary>
        public event getClientCorporationTemplateDataCompletedEventHandler getClientCorporationTemplateDataCompleted {
            add {
                getClientCorporationTemplateDataCompletedEventHandler handler = this.aoe;
                getClientCorporationTemplateDataCompletedEventHandler previous;
                do {
                    previous = handler;
                    getClientCorporationTemplateDataCompletedEventHandler updated = ((getClientCorporationTemplateDataCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoe, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getClientCorporationTemplateDataCompletedEventHandler handler = this.aoe;
                getClientCorporationTemplateDataCompletedEventHandler previous;
                do {
                    previous = handler;
                    getClientCorporationTemplateDataCompletedEventHandler updated = ((getClientCorporationTemplateDataCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoe, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aof. A handler attached here only sees completions
        /// published after its exchange succeeds.
        /// </summary>
        public event parseResumeCompletedEventHandler parseResumeCompleted {
            add {
                parseResumeCompletedEventHandler handler = this.aof;
                parseResumeCompletedEventHandler previous;
                do {
                    previous = handler;
                    parseResumeCompletedEventHandler updated = ((parseResumeCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aof, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                parseResumeCompletedEventHandler handler = this.aof;
                parseResumeCompletedEventHandler previous;
                do {
                    previous = handler;
                    parseResumeCompletedEventHandler updated = ((parseResumeCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aof, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aog.
        /// </summary>
        public event eventsCountCompletedEventHandler eventsCountCompleted {
            add {
                eventsCountCompletedEventHandler handler = this.aog;
                eventsCountCompletedEventHandler previous;
                do {
                    previous = handler;
                    eventsCountCompletedEventHandler updated = ((eventsCountCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aog, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                eventsCountCompletedEventHandler handler = this.aog;
                eventsCountCompletedEventHandler previous;
                do {
                    previous = handler;
                    eventsCountCompletedEventHandler updated = ((eventsCountCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aog, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aoh.
        /// </summary>
        public event getEditHistoryCompletedEventHandler getEditHistoryCompleted {
            add {
                getEditHistoryCompletedEventHandler handler = this.aoh;
                getEditHistoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryCompletedEventHandler updated = ((getEditHistoryCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoh, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getEditHistoryCompletedEventHandler handler = this.aoh;
                getEditHistoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryCompletedEventHandler updated = ((getEditHistoryCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoh, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aoi.
        /// </summary>
        public event getEditHistoryByTransactionIdCompletedEventHandler getEditHistoryByTransactionIdCompleted {
            add {
                getEditHistoryByTransactionIdCompletedEventHandler handler = this.aoi;
                getEditHistoryByTransactionIdCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryByTransactionIdCompletedEventHandler updated = ((getEditHistoryByTransactionIdCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoi, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getEditHistoryByTransactionIdCompletedEventHandler handler = this.aoi;
                getEditHistoryByTransactionIdCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryByTransactionIdCompletedEventHandler updated = ((getEditHistoryByTransactionIdCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoi, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aoj.
        /// </summary>
        public event getEditHistoryByDatesCompletedEventHandler getEditHistoryByDatesCompleted {
            add {
                getEditHistoryByDatesCompletedEventHandler handler = this.aoj;
                getEditHistoryByDatesCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryByDatesCompletedEventHandler updated = ((getEditHistoryByDatesCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoj, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                getEditHistoryByDatesCompletedEventHandler handler = this.aoj;
                getEditHistoryByDatesCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryByDatesCompletedEventHandler updated = ((getEditHistoryByDatesCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoj, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aok. The field is distinct from the one behind
        /// findMultipleCompleted, so subscribing to one never adds a handler to the other.
        /// </summary>
        public event findCompletedEventHandler findCompleted {
            add {
                findCompletedEventHandler handler = this.aok;
                findCompletedEventHandler previous;
                do {
                    previous = handler;
                    findCompletedEventHandler updated = ((findCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aok, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                findCompletedEventHandler handler = this.aok;
                findCompletedEventHandler previous;
                do {
                    previous = handler;
                    findCompletedEventHandler updated = ((findCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aok, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aol.
        /// </summary>
        public event saveCompletedEventHandler saveCompleted {
            add {
                saveCompletedEventHandler handler = this.aol;
                saveCompletedEventHandler previous;
                do {
                    previous = handler;
                    saveCompletedEventHandler updated = ((saveCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aol, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                saveCompletedEventHandler handler = this.aol;
                saveCompletedEventHandler previous;
                do {
                    previous = handler;
                    saveCompletedEventHandler updated = ((saveCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aol, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aom; kept separate from deleteByIdCompleted, which uses
        /// aoq.
        /// </summary>
        public event deleteCompletedEventHandler deleteCompleted {
            add {
                deleteCompletedEventHandler handler = this.aom;
                deleteCompletedEventHandler previous;
                do {
                    previous = handler;
                    deleteCompletedEventHandler updated = ((deleteCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aom, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                deleteCompletedEventHandler handler = this.aom;
                deleteCompletedEventHandler previous;
                do {
                    previous = handler;
                    deleteCompletedEventHandler updated = ((deleteCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aom, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aon.
        /// </summary>
        public event queryCompletedEventHandler queryCompleted {
            add {
                queryCompletedEventHandler handler = this.aon;
                queryCompletedEventHandler previous;
                do {
                    previous = handler;
                    queryCompletedEventHandler updated = ((queryCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aon, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                queryCompletedEventHandler handler = this.aon;
                queryCompletedEventHandler previous;
                do {
                    previous = handler;
                    queryCompletedEventHandler updated = ((queryCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aon, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aoo.
        /// </summary>
        public event associateCompletedEventHandler associateCompleted {
            add {
                associateCompletedEventHandler handler = this.aoo;
                associateCompletedEventHandler previous;
                do {
                    previous = handler;
                    associateCompletedEventHandler updated = ((associateCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoo, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                associateCompletedEventHandler handler = this.aoo;
                associateCompletedEventHandler previous;
                do {
                    previous = handler;
                    associateCompletedEventHandler updated = ((associateCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoo, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aop.
        /// </summary>
        public event findMultipleCompletedEventHandler findMultipleCompleted {
            add {
                findMultipleCompletedEventHandler handler = this.aop;
                findMultipleCompletedEventHandler previous;
                do {
                    previous = handler;
                    findMultipleCompletedEventHandler updated = ((findMultipleCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aop, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                findMultipleCompletedEventHandler handler = this.aop;
                findMultipleCompletedEventHandler previous;
                do {
                    previous = handler;
                    findMultipleCompletedEventHandler updated = ((findMultipleCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aop, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over aoq. Any new event added to this class needs its own field
        /// and both accessors written in this form; sharing a field would merge two events' handler
        /// lists.
        /// </summary>
        public event deleteByIdCompletedEventHandler deleteByIdCompleted {
            add {
                deleteByIdCompletedEventHandler handler = this.aoq;
                deleteByIdCompletedEventHandler previous;
                do {
                    previous = handler;
                    deleteByIdCompletedEventHandler updated = ((deleteByIdCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoq, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            remove {
                deleteByIdCompletedEventHandler handler = this.aoq;
                deleteByIdCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removal order matters only for duplicates: the copy added last goes first.
                    deleteByIdCompletedEventHandler updated = ((deleteByIdCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aoq, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
    }
}
