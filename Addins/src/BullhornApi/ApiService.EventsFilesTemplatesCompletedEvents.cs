/*
 * Declares the completion events of the ApiService SOAP client, one per operation name. Each event
 * has explicit add and remove accessors. They only combine a handler into, or take it out of, a
 * delegate field named after the event plus Handler. Those fields are the shared state through
 * which subscribers are reached. The accessors take no lock and check nothing beyond what delegate
 * combination itself does.
 */
namespace Addins.BullhornApi {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol {

    /// <remarks/>
    public event _eventsGenerateBogusEventsCompletedEventHandler _eventsGenerateBogusEventsCompleted {
        add { _eventsGenerateBogusEventsCompletedHandler += value; }
        // Removing a handler that was never added leaves the list unchanged. Removing the last one
        // sets _eventsGenerateBogusEventsCompletedHandler back to null.
        remove { _eventsGenerateBogusEventsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event _eventsGenerateBogusJobMatchSearchEventsCompletedEventHandler _eventsGenerateBogusJobMatchSearchEventsCompleted {
        // Handlers combined into _eventsGenerateBogusJobMatchSearchEventsCompletedHandler run in the order they were subscribed.
        add { _eventsGenerateBogusJobMatchSearchEventsCompletedHandler += value; }
        remove { _eventsGenerateBogusJobMatchSearchEventsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event _eventsGenerateBogusFieldMapChangeEventsCompletedEventHandler _eventsGenerateBogusFieldMapChangeEventsCompleted {
        // Adding the same handler twice puts it in the invocation list twice, so it would be
        // invoked twice, and one remove takes out only one copy.
        add { _eventsGenerateBogusFieldMapChangeEventsCompletedHandler += value; }
        remove { _eventsGenerateBogusFieldMapChangeEventsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event eventsGetEventsCompletedEventHandler eventsGetEventsCompleted {
        // Subscribing null leaves eventsGetEventsCompletedHandler unchanged, because combining a
        // delegate with null yields the other delegate.
        add { eventsGetEventsCompletedHandler += value; }
        remove { eventsGetEventsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event eventsGetLastRequestIdCompletedEventHandler eventsGetLastRequestIdCompleted {
        add { eventsGetLastRequestIdCompletedHandler += value; }
        remove { eventsGetLastRequestIdCompletedHandler -= value; }
    }

    /// <remarks/>
    public event eventsRegetEventsCompletedEventHandler eventsRegetEventsCompleted {
        add { eventsRegetEventsCompletedHandler += value; }
        // Remove takes out the last matching occurrence. For example, after adding h1, h2, h1,
        // removing h1 leaves the list as h1 then h2.
        remove { eventsRegetEventsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getApplicationServerHostCompletedEventHandler getApplicationServerHostCompleted {
        add { getApplicationServerHostCompletedHandler += value; }
        remove { getApplicationServerHostCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getCertificationsCompletedEventHandler getCertificationsCompleted {
        add { getCertificationsCompletedHandler += value; }
        remove { getCertificationsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getEntityFilesCompletedEventHandler getEntityFilesCompleted {
        add { getEntityFilesCompletedHandler += value; }
        // Handlers are matched by target and method. A new delegate over the same instance method
        // removes an earlier subscription, while a freshly written lambda does not match an
        // earlier one.
        remove { getEntityFilesCompletedHandler -= value; }
    }

    /// <remarks/>
    public event addFileCompletedEventHandler addFileCompleted {
        add { addFileCompletedHandler += value; }
        remove { addFileCompletedHandler -= value; }
    }

    /// <remarks/>
    public event updateFileCompletedEventHandler updateFileCompleted {
        add { updateFileCompletedHandler += value; }
        remove { updateFileCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getJobOrderTemplateIdsCompletedEventHandler getJobOrderTemplateIdsCompleted {
        // Delegates are immutable, so combining builds a new delegate and stores it back in the
        // field. Any copy of the field read earlier keeps its old handler list.
        add { getJobOrderTemplateIdsCompletedHandler += value; }
        remove { getJobOrderTemplateIdsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getJobOrderTemplateMetadataCompletedEventHandler getJobOrderTemplateMetadataCompleted {
        add { getJobOrderTemplateMetadataCompletedHandler += value; }
        remove { getJobOrderTemplateMetadataCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getJobOrderTemplateDataIdsCompletedEventHandler getJobOrderTemplateDataIdsCompleted {
        add { getJobOrderTemplateDataIdsCompletedHandler += value; }
        remove { getJobOrderTemplateDataIdsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getJobOrderTemplateDataCompletedEventHandler getJobOrderTemplateDataCompleted {
        // A subscribed handler, and the object it targets, stays referenced from this field for as
        // long as the ApiService instance holds it, until it is removed.
        add { getJobOrderTemplateDataCompletedHandler += value; }
        remove { getJobOrderTemplateDataCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getUserTemplateIdsCompletedEventHandler getUserTemplateIdsCompleted {
        add { getUserTemplateIdsCompletedHandler += value; }
        remove { getUserTemplateIdsCompletedHandler -= value; }
    }

    /// <remarks/>
    public event getJobOrderMetadataCompletedEventHandler getJobOrderMetadataCompleted {
        // This event keeps its handlers in getJobOrderMetadataCompletedHandler, not in getUserTemplateMetadataCompletedHandler. Each event needs its
        // own field, or one operation's completion would run another's handlers.
        add { getJobOrderMetadataCompletedHandler += value; }
        remove { getJobOrderMetadataCompletedHandler -= value; }
    }
    }
}
