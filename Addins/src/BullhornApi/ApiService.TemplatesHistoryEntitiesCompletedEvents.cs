/*
 * Declares nineteen completion events on the partial ApiService SOAP client class, each backed by
 * its own delegate field that holds the current subscriber list. Every add and remove accessor
 * follows one pattern: read the field, build a new delegate with Delegate.Combine or
 * Delegate.Remove, and publish it with Interlocked.CompareExchange, retrying until no other thread
 * changed the field in between. Delegates are immutable, so code that reads a field to raise an
 * event always gets a whole list, never one that is half updated. No call order is required;
 * subscriptions and removals from any thread may interleave freely.
 */
namespace Addins.BullhornApi {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Subscription to getUserTemplateMetadataCompleted. Add and remove swap the handler list
        /// held in getUserTemplateMetadataCompletedHandler without a lock, so handlers can be attached or detached from any thread
        /// while calls complete. Both accessors must name the same field, or a removed handler
        /// keeps firing.
        /// </summary>
        public event getUserTemplateMetadataCompletedEventHandler getUserTemplateMetadataCompleted {
            // No lock is taken here. When threads contend, each subscriber repeats the read,
            // combine and swap pass until no other thread has written the field between its read
            // and its swap.
            add {
                // The field is read only once, here. Each later pass starts from the value
                // CompareExchange returned, which is what the field held when the swap failed.
                getUserTemplateMetadataCompletedEventHandler handler = this.getUserTemplateMetadataCompletedHandler;
                // Declared outside the do block because the while condition compares against it
                // after the body ends.
                getUserTemplateMetadataCompletedEventHandler previous;
                do {
                    // previous is the expected value for the swap. The new list is published only
                    // if the field still holds exactly this instance.
                    previous = handler;
                    // Delegate.Combine builds a new delegate and never changes previous, so a
                    // raiser already holding previous keeps an unchanged list. A null previous
                    // yields value itself. A null value yields previous, so the swap stores the
                    // same instance and the loop ends on the first pass. For example, previous [A]
                    // and value B give [A,B].
                    getUserTemplateMetadataCompletedEventHandler updated = ((getUserTemplateMetadataCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // Publishes updated only if getUserTemplateMetadataCompletedHandler still holds previous, and returns whatever the
                    // field held. A plain assignment could overwrite a concurrent subscriber's
                    // list and lose its handler. The loop exit casts to object so it compares
                    // references, as the exchange does. The delegate == operator compares
                    // invocation lists, so it could report a match for a different but equal
                    // instance whose swap failed. If the field changes and returns to the same
                    // instance in between, the swap still succeeds, which is correct because
                    // updated was built from that instance.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserTemplateMetadataCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Mirrors the add loop. If a remove races with an add on another thread, whichever
            // swap lands second rebuilds its list from the first one's result, so neither change
            // is lost.
            remove {
                // This is the starting snapshot. As in add, retries reuse the value the exchange
                // returned instead of reading the field again.
                getUserTemplateMetadataCompletedEventHandler handler = this.getUserTemplateMetadataCompletedHandler;
                getUserTemplateMetadataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Delegate.Remove takes out the last occurrence of value's invocation list.
                    // For example, with [A,B,A] and value A the result is [A,B]. A handler
                    // subscribed twice keeps being called until it has been removed twice.
                    getUserTemplateMetadataCompletedEventHandler updated = ((getUserTemplateMetadataCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // Race example: this thread reads [A,B] and builds [A], but another thread
                    // stores [A,B,C] first. The exchange returns [A,B,C], which is not previous,
                    // so the next pass removes B from [A,B,C] and stores [A,C].
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserTemplateMetadataCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free add and remove as getUserTemplateMetadataCompleted, over getUserTemplateDataIdsCompletedHandler; keep getUserTemplateDataIdsCompletedHandler
        /// unique to this event so lists of different events never mix.
        /// </summary>
        public event getUserTemplateDataIdsCompletedEventHandler getUserTemplateDataIdsCompleted {
            // Adding the same handler twice does not merge into one entry. Combine appends it
            // again, and each completion then calls it twice.
            add {
                getUserTemplateDataIdsCompletedEventHandler handler = this.getUserTemplateDataIdsCompletedHandler;
                getUserTemplateDataIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Combine appends value's whole invocation list after previous, and the list
                    // runs in that order. For example, [A] plus [B,C] gives [A,B,C], so A runs
                    // before B and C.
                    getUserTemplateDataIdsCompletedEventHandler updated = ((getUserTemplateDataIdsCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // A successful swap returns previous itself, which ends the loop. Any other
                    // return value is the newer list, and the next pass combines into that list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserTemplateDataIdsCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Null is the empty state for these fields. Any code that reads a field to raise its
            // event must treat null as having no subscribers.
            remove {
                getUserTemplateDataIdsCompletedEventHandler handler = this.getUserTemplateDataIdsCompletedHandler;
                getUserTemplateDataIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Unsubscribing a handler that was never added leaves getUserTemplateDataIdsCompletedHandler as it was.
                    getUserTemplateDataIdsCompletedEventHandler updated = ((getUserTemplateDataIdsCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // Under contention this line may run several times. Each pass recomputes
                    // updated from the newest list, so a retry never publishes a stale result.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserTemplateDataIdsCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over getUserTemplateDataCompletedHandler.
        /// </summary>
        public event getUserTemplateDataCompletedEventHandler getUserTemplateDataCompleted {
            // Retries are limited only by contention. A failed swap means another thread's add or
            // remove did land, so some thread always makes progress.
            add {
                getUserTemplateDataCompletedEventHandler handler = this.getUserTemplateDataCompletedHandler;
                getUserTemplateDataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // value may itself be a multicast delegate. Combine splices in all of its
                    // targets at once, and a single swap publishes them together, so no raiser
                    // sees only some of them.
                    getUserTemplateDataCompletedEventHandler updated = ((getUserTemplateDataCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // CompareExchange is a full memory fence. Once it lands, the new delegate is
                    // completely built before any other thread can pick it up from the field.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserTemplateDataCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // The remove accessors accept any delegate of this type, including one that was never
            // subscribed or null. Neither case throws, and both leave the list unchanged.
            remove {
                getUserTemplateDataCompletedEventHandler handler = this.getUserTemplateDataCompletedHandler;
                getUserTemplateDataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // When value is a multicast list, it is removed only if that list appears
                    // contiguously in the field. With [A,B,C], removing [A,C] changes nothing,
                    // while removing [B,C] leaves [A].
                    getUserTemplateDataCompletedEventHandler updated = ((getUserTemplateDataCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // A thread that wins the swap stores updated. A thread that loses gets back
                    // the winner's list and builds its own result from that list on the next pass.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getUserTemplateDataCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over getClientCorporationTemplateIdsCompletedHandler.
        /// </summary>
        public event getClientCorporationTemplateIdsCompletedEventHandler getClientCorporationTemplateIdsCompleted {
            // This has the same shape as the earlier add accessors; only the delegate type and the
            // field differ. A change to one copy of the loop has to be made in every copy for the
            // events to keep behaving alike.
            add {
                getClientCorporationTemplateIdsCompletedEventHandler handler = this.getClientCorporationTemplateIdsCompletedHandler;
                getClientCorporationTemplateIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Combine throws if previous and value have different runtime delegate types.
                    // Both are this event's delegate type, so that case does not arise here.
                    getClientCorporationTemplateIdsCompletedEventHandler updated = ((getClientCorporationTemplateIdsCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // Comparing the result against previous, not against a new read of the field,
                    // is what detects an intervening writer. The exchange and its check act on a
                    // single observed value.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getClientCorporationTemplateIdsCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Removal follows the same retry rule as add. The field is changed only by the swap,
            // never by a direct assignment.
            remove {
                getClientCorporationTemplateIdsCompletedEventHandler handler = this.getClientCorporationTemplateIdsCompletedHandler;
                getClientCorporationTemplateIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    // A null previous means no subscribers, and Delegate.Remove returns null for
                    // it. The swap then writes null over null and the loop ends.
                    getClientCorporationTemplateIdsCompletedEventHandler updated = ((getClientCorporationTemplateIdsCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getClientCorporationTemplateIdsCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over getClientCorporationTemplateMetadataCompletedHandler.
        /// </summary>
        public event getClientCorporationTemplateMetadataCompletedEventHandler getClientCorporationTemplateMetadataCompleted {
            // As in every accessor here, the whole invocation list is replaced on each add. The
            // cost of a pass grows with the number of subscribers, because Combine copies the
            // existing list.
            add {
                getClientCorporationTemplateMetadataCompletedEventHandler handler = this.getClientCorporationTemplateMetadataCompletedHandler;
                getClientCorporationTemplateMetadataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Example with three subscribers: the field holds [A,B] and value is C, so
                    // updated is [A,B,C]. [A,B] is left as it was for any raiser still holding it.
                    getClientCorporationTemplateMetadataCompletedEventHandler updated = ((getClientCorporationTemplateMetadataCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getClientCorporationTemplateMetadataCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // A handler removed while a completion is being raised may still run for that
            // completion, because the raiser holds the old list it read before the swap.
            remove {
                getClientCorporationTemplateMetadataCompletedEventHandler handler = this.getClientCorporationTemplateMetadataCompletedHandler;
                getClientCorporationTemplateMetadataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removing B from [A,B,C] yields [A,C]. When a single target is left, as with
                    // [A,B] minus B, the result is that one delegate A.
                    getClientCorporationTemplateMetadataCompletedEventHandler updated = ((getClientCorporationTemplateMetadataCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getClientCorporationTemplateMetadataCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over getClientCorporationTemplateDataIdsCompletedHandler.
        /// </summary>
        public event getClientCorporationTemplateDataIdsCompletedEventHandler getClientCorporationTemplateDataIdsCompleted {
            // The loop condition uses reference identity, so two equal but distinct lists are
            // treated as different and cause one more pass rather than a swap that was not
            // performed.
            add {
                getClientCorporationTemplateDataIdsCompletedEventHandler handler = this.getClientCorporationTemplateDataIdsCompletedHandler;
                getClientCorporationTemplateDataIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Combining onto a null field stores value directly. The first subscriber
                    // therefore costs one allocation-free pass.
                    getClientCorporationTemplateDataIdsCompletedEventHandler updated = ((getClientCorporationTemplateDataIdsCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getClientCorporationTemplateDataIdsCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Unsubscribing reuses the add loop with Delegate.Remove. Null handling, duplicates
            // and races behave as described for the earlier remove accessors.
            remove {
                getClientCorporationTemplateDataIdsCompletedEventHandler handler = this.getClientCorporationTemplateDataIdsCompletedHandler;
                getClientCorporationTemplateDataIdsCompletedEventHandler previous;
                do {
                    previous = handler;
                    // When the last handler is removed, getClientCorporationTemplateDataIdsCompletedHandler becomes null rather than an empty
                    // list.
                    getClientCorporationTemplateDataIdsCompletedEventHandler updated = ((getClientCorporationTemplateDataIdsCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // If another thread emptied the field first, this pass receives null back and
                    // retries. Removing from null returns null, which the next swap stores.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getClientCorporationTemplateDataIdsCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over getClientCorporationTemplateDataCompletedHandler.
        /// </summary>
        public event getClientCorporationTemplateDataCompletedEventHandler getClientCorporationTemplateDataCompleted {
            // Each event owns a separate field. Contention on this field never causes retries in
            // another event's accessors.
            add {
                getClientCorporationTemplateDataCompletedEventHandler handler = this.getClientCorporationTemplateDataCompletedHandler;
                getClientCorporationTemplateDataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // The cast turns the Delegate that Combine returns back into this event's type
                    // so it can be stored in the typed field.
                    getClientCorporationTemplateDataCompletedEventHandler updated = ((getClientCorporationTemplateDataCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getClientCorporationTemplateDataCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Removal targets only this field. A handler attached to a different event of the same
            // service is untouched even if it is the same method.
            remove {
                getClientCorporationTemplateDataCompletedEventHandler handler = this.getClientCorporationTemplateDataCompletedHandler;
                getClientCorporationTemplateDataCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Example: the field holds [A] and value is A, so the field ends up empty. A
                    // handler that was never added leaves the list unchanged.
                    getClientCorporationTemplateDataCompletedEventHandler updated = ((getClientCorporationTemplateDataCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getClientCorporationTemplateDataCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over parseResumeCompletedHandler. A handler attached here only sees completions
        /// published after its exchange succeeds.
        /// </summary>
        public event parseResumeCompletedEventHandler parseResumeCompleted {
            // The loop never blocks. A thread that loses the race recomputes its list from the
            // winner's result instead of waiting.
            add {
                parseResumeCompletedEventHandler handler = this.parseResumeCompletedHandler;
                parseResumeCompletedEventHandler previous;
                do {
                    previous = handler;
                    // On the first subscription previous is null and updated is value itself, so
                    // the field goes from null straight to value with no wrapping list.
                    parseResumeCompletedEventHandler updated = ((parseResumeCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.parseResumeCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // If a remove and an add for the same handler race, the final list depends on which
            // swap lands first. If the add lands first, the handler ends up absent; if the remove
            // lands first, it ends up present.
            remove {
                parseResumeCompletedEventHandler handler = this.parseResumeCompletedHandler;
                parseResumeCompletedEventHandler previous;
                do {
                    previous = handler;
                    // If another thread has replaced the list since the read, the retry removes
                    // the handler from the newer list rather than from the stale one.
                    parseResumeCompletedEventHandler updated = ((parseResumeCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.parseResumeCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over eventsCountCompletedHandler.
        /// </summary>
        public event eventsCountCompletedEventHandler eventsCountCompleted {
            // Completions for this event reach only the handlers stored in its own field, so
            // subscribers to other events never see its results.
            add {
                eventsCountCompletedEventHandler handler = this.eventsCountCompletedHandler;
                eventsCountCompletedEventHandler previous;
                do {
                    previous = handler;
                    eventsCountCompletedEventHandler updated = ((eventsCountCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // Exit example: the field held [A] when read and still does, so the exchange
                    // stores [A,B], returns [A], and the while test ends the loop.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eventsCountCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Removing a handler that is not present, including after it has already been removed,
            // produces no error and no change.
            remove {
                eventsCountCompletedEventHandler handler = this.eventsCountCompletedHandler;
                eventsCountCompletedEventHandler previous;
                do {
                    previous = handler;
                    eventsCountCompletedEventHandler updated = ((eventsCountCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // A failed swap leaves the field exactly as the other thread wrote it. Nothing
                    // from this pass is kept except the returned value that the next pass builds
                    // on.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.eventsCountCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over getEditHistoryCompletedHandler.
        /// </summary>
        public event getEditHistoryCompletedEventHandler getEditHistoryCompleted {
            // Subscribers are called in the order their adds landed, not the order the add calls
            // started. Under contention, a later caller can end up earlier in the list.
            add {
                getEditHistoryCompletedEventHandler handler = this.getEditHistoryCompletedHandler;
                getEditHistoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Combine with a null value returns previous unchanged, so attaching null
                    // leaves the subscriber list as it was.
                    getEditHistoryCompletedEventHandler updated = ((getEditHistoryCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getEditHistoryCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // The loop is identical to the other remove accessors apart from the delegate type and
            // the field.
            remove {
                getEditHistoryCompletedEventHandler handler = this.getEditHistoryCompletedHandler;
                getEditHistoryCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryCompletedEventHandler updated = ((getEditHistoryCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // Once the last handler is removed, the field is back at its starting empty
                    // state, and a later add behaves exactly like a first subscription.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getEditHistoryCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over getEditHistoryByTransactionIdCompletedHandler.
        /// </summary>
        public event getEditHistoryByTransactionIdCompletedEventHandler getEditHistoryByTransactionIdCompleted {
            // Each pass allocates a new combined delegate even if its swap then fails. The
            // delegate from a losing pass is dropped and never reaches the field.
            add {
                getEditHistoryByTransactionIdCompletedEventHandler handler = this.getEditHistoryByTransactionIdCompletedHandler;
                getEditHistoryByTransactionIdCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryByTransactionIdCompletedEventHandler updated = ((getEditHistoryByTransactionIdCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // The exchange returns the field's prior value whether or not it stored
                    // updated. The loop tells success from failure only by comparing that value
                    // with previous.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getEditHistoryByTransactionIdCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Removing the same handler from two threads at once removes only one occurrence per
            // successful swap. With [A,A], both removals together leave null.
            remove {
                getEditHistoryByTransactionIdCompletedEventHandler handler = this.getEditHistoryByTransactionIdCompletedHandler;
                getEditHistoryByTransactionIdCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Removing A from [A] leaves null rather than an empty list, which matches the
                    // field's state before any subscription.
                    getEditHistoryByTransactionIdCompletedEventHandler updated = ((getEditHistoryByTransactionIdCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getEditHistoryByTransactionIdCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over getEditHistoryByDatesCompletedHandler.
        /// </summary>
        public event getEditHistoryByDatesCompletedEventHandler getEditHistoryByDatesCompleted {
            // Add and remove here share the field with nothing else, so the two accessors are the
            // only writers the loop guards against.
            add {
                getEditHistoryByDatesCompletedEventHandler handler = this.getEditHistoryByDatesCompletedHandler;
                getEditHistoryByDatesCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryByDatesCompletedEventHandler updated = ((getEditHistoryByDatesCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // Worked race with three threads: X and Y both read [A]; X stores [A,B]; Y's
                    // swap fails and returns [A,B]; Y's next pass stores [A,B,C].
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getEditHistoryByDatesCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // A removal may need several passes when many threads write the field. Each pass
            // removes value from the newest list it has seen.
            remove {
                getEditHistoryByDatesCompletedEventHandler handler = this.getEditHistoryByDatesCompletedHandler;
                getEditHistoryByDatesCompletedEventHandler previous;
                do {
                    previous = handler;
                    getEditHistoryByDatesCompletedEventHandler updated = ((getEditHistoryByDatesCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // Reference comparison in the loop test matches the exchange's own identity
                    // check, so the loop exits exactly when this pass's list was stored.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.getEditHistoryByDatesCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over findCompletedHandler. The field is distinct from the one behind
        /// findMultipleCompleted, so subscribing to one never adds a handler to the other.
        /// </summary>
        public event findCompletedEventHandler findCompleted {
            // Subscribing to this event does not affect other handler lists; only this event's own
            // field is swapped.
            add {
                findCompletedEventHandler handler = this.findCompletedHandler;
                findCompletedEventHandler previous;
                do {
                    previous = handler;
                    // For example, the field holds null and value is F, so updated is F. The swap
                    // turns null into F and returns null, which equals previous, so the loop
                    // exits.
                    findCompletedEventHandler updated = ((findCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.findCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Follows the remove pattern described above. Null, missing and duplicate handlers
            // behave the same as in the other remove accessors.
            remove {
                findCompletedEventHandler handler = this.findCompletedHandler;
                findCompletedEventHandler previous;
                do {
                    previous = handler;
                    findCompletedEventHandler updated = ((findCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // If the swap fails, handler now holds the list another thread stored, and the
                    // next pass removes value from that list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.findCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over saveCompletedHandler.
        /// </summary>
        public event saveCompletedEventHandler saveCompleted {
            // The add accessor performs one or more read, combine and swap passes and returns only
            // after its own list is in the field.
            add {
                saveCompletedEventHandler handler = this.saveCompletedHandler;
                saveCompletedEventHandler previous;
                do {
                    previous = handler;
                    // The new list keeps earlier subscribers first. [S1] plus S2 gives [S1,S2], so
                    // S1 runs first on each completion.
                    saveCompletedEventHandler updated = ((saveCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.saveCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Same remove loop. The last remaining handler's removal leaves the field null.
            remove {
                saveCompletedEventHandler handler = this.saveCompletedHandler;
                saveCompletedEventHandler previous;
                do {
                    previous = handler;
                    saveCompletedEventHandler updated = ((saveCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // A swap that writes back the same instance, as when value was absent, still
                    // counts as success and ends the loop.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.saveCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over deleteCompletedHandler; kept separate from deleteByIdCompleted, which uses
        /// deleteByIdCompletedHandler.
        /// </summary>
        public event deleteCompletedEventHandler deleteCompleted {
            // This field holds handlers for this event alone. Subscribing here leaves every other
            // event's list unchanged.
            add {
                deleteCompletedEventHandler handler = this.deleteCompletedHandler;
                deleteCompletedEventHandler previous;
                do {
                    previous = handler;
                    // Adding a multicast value [D1,D2] to [D0] yields [D0,D1,D2], all published by
                    // one swap.
                    deleteCompletedEventHandler updated = ((deleteCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.deleteCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Removing the multicast value [D1,D2] from [D0,D1,D2] leaves [D0], because the pair
            // appears contiguously in the list.
            remove {
                deleteCompletedEventHandler handler = this.deleteCompletedHandler;
                deleteCompletedEventHandler previous;
                do {
                    previous = handler;
                    deleteCompletedEventHandler updated = ((deleteCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // Retry behavior is the same as in the other remove accessors; only the field
                    // and delegate type differ.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.deleteCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over queryCompletedHandler.
        /// </summary>
        public event queryCompletedEventHandler queryCompleted {
            // This accessor never reads the field again inside the loop. The next expected value
            // always comes from the exchange, which keeps read and compare consistent.
            add {
                queryCompletedEventHandler handler = this.queryCompletedHandler;
                queryCompletedEventHandler previous;
                do {
                    previous = handler;
                    queryCompletedEventHandler updated = ((queryCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // A stored list is never mutated afterwards. Later adds and removes replace it
                    // with a new instance.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.queryCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Same remove loop as above, applied to this event's field.
            remove {
                queryCompletedEventHandler handler = this.queryCompletedHandler;
                queryCompletedEventHandler previous;
                do {
                    previous = handler;
                    queryCompletedEventHandler updated = ((queryCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // When the swap fails, the next pass recomputes the removal from the list
                    // another thread stored, so this thread's change is applied on top of theirs
                    // rather than overwriting it.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.queryCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over associateCompletedHandler.
        /// </summary>
        public event associateCompletedEventHandler associateCompleted {
            // Same add loop, for this event's field. Duplicates are kept and run once per
            // occurrence.
            add {
                associateCompletedEventHandler handler = this.associateCompletedHandler;
                associateCompletedEventHandler previous;
                do {
                    previous = handler;
                    associateCompletedEventHandler updated = ((associateCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // Success is detected by the returned value being previous itself, checked in
                    // the while condition below.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.associateCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Unsubscribing a handler that is present more than once removes one occurrence per
            // call.
            remove {
                associateCompletedEventHandler handler = this.associateCompletedHandler;
                associateCompletedEventHandler previous;
                do {
                    previous = handler;
                    associateCompletedEventHandler updated = ((associateCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // If this swap loses to another writer, the loop repeats with the list that
                    // writer stored.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.associateCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over findMultipleCompletedHandler.
        /// </summary>
        public event findMultipleCompletedEventHandler findMultipleCompleted {
            // Same add loop, over this event's own field.
            add {
                findMultipleCompletedEventHandler handler = this.findMultipleCompletedHandler;
                findMultipleCompletedEventHandler previous;
                do {
                    previous = handler;
                    findMultipleCompletedEventHandler updated = ((findMultipleCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // A lone subscriber is stored as itself; from the second subscriber on, the
                    // field holds a combined list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.findMultipleCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // Same remove loop, over the same field the add above writes.
            remove {
                findMultipleCompletedEventHandler handler = this.findMultipleCompletedHandler;
                findMultipleCompletedEventHandler previous;
                do {
                    previous = handler;
                    findMultipleCompletedEventHandler updated = ((findMultipleCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // After the last handler is removed, the field is back to null and behaves as
                    // if nobody had ever subscribed.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.findMultipleCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
        
        /// <summary>
        /// Same lock-free pattern, over deleteByIdCompletedHandler. Any new event added to this class needs its own field
        /// and both accessors written in this form; sharing a field would merge two events' handler
        /// lists.
        /// </summary>
        public event deleteByIdCompletedEventHandler deleteByIdCompleted {
            // This is the add loop in its standard form. Any new event needs exactly this shape
            // for its subscriptions to behave like the others.
            add {
                deleteByIdCompletedEventHandler handler = this.deleteByIdCompletedHandler;
                deleteByIdCompletedEventHandler previous;
                do {
                    previous = handler;
                    deleteByIdCompletedEventHandler updated = ((deleteByIdCompletedEventHandler)((object)System.Delegate.Combine(previous, value)));
                    // Under contention this swap may fail; each failure hands back the list
                    // another thread stored, and the next pass appends value to it.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.deleteByIdCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
            // The remove loop pairs with the add above and writes to the same field.
            remove {
                deleteByIdCompletedEventHandler handler = this.deleteByIdCompletedHandler;
                deleteByIdCompletedEventHandler previous;
                do {
                    previous = handler;
                    deleteByIdCompletedEventHandler updated = ((deleteByIdCompletedEventHandler)((object)System.Delegate.Remove(previous, value)));
                    // The exchange stores updated only if the field still holds previous;
                    // otherwise the loop repeats from the value returned here.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.deleteByIdCompletedHandler, updated, previous);
                }
                while ((object)handler != (object)previous);
            }
        }
    }
}
