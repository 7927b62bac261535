namespace Addins.BullhornApi {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol {

    /// <remarks/>
    public event _eventsGenerateBogusEventsCompletedEventHandler _eventsGenerateBogusEventsCompleted {
        // Adding the same handler twice makes it run twice, and each remove takes off only one
        // instance.
        add { ani += value; }
        // Removing a handler that was never added leaves the list unchanged. Removing the last one
        // sets ani back to null.
        remove { ani -= value; }
    }

    /// <remarks/>
    public event _eventsGenerateBogusJobMatchSearchEventsCompletedEventHandler _eventsGenerateBogusJobMatchSearchEventsCompleted {
        // Handlers combined into anj run in the order they were subscribed.
        add { anj += value; }
        remove { anj -= value; }
    }

    /// <remarks/>
    public event _eventsGenerateBogusFieldMapChangeEventsCompletedEventHandler _eventsGenerateBogusFieldMapChangeEventsCompleted {
        add { ank += value; }
        remove { ank -= value; }
    }

    /// <remarks/>
    public event eventsGetEventsCompletedEventHandler eventsGetEventsCompleted {
        add { anl += value; }
        remove { anl -= value; }
    }

    /// <remarks/>
    public event eventsGetLastRequestIdCompletedEventHandler eventsGetLastRequestIdCompleted {
        add { anm += value; }
        remove { anm -= value; }
    }

    /// <remarks/>
    public event eventsRegetEventsCompletedEventHandler eventsRegetEventsCompleted {
        add { ann += value; }
        remove { ann -= value; }
    }

    /// <remarks/>
    public event getApplicationServerHostCompletedEventHandler getApplicationServerHostCompleted {
        add { ano += value; }
        remove { ano -= value; }
    }

    /// <remarks/>
    public event getCertificationsCompletedEventHandler getCertificationsCompleted {
        add { anp += value; }
        remove { anp -= value; }
    }

    /// <remarks/>
    public event getEntityFilesCompletedEventHandler getEntityFilesCompleted {
        add { anq += value; }
        remove { anq -= value; }
    }

    /// <remarks/>
    public event addFileCompletedEventHandler addFileCompleted {
        add { anr += value; }
        remove { anr -= value; }
    }

    /// <remarks/>
    public event updateFileCompletedEventHandler updateFileCompleted {
        add { ans += value; }
        remove { ans -= value; }
    }

    /// <remarks/>
    public event getJobOrderTemplateIdsCompletedEventHandler getJobOrderTemplateIdsCompleted {
        add { ant += value; }
        remove { ant -= value; }
    }

    /// <remarks/>
    public event getJobOrderTemplateMetadataCompletedEventHandler getJobOrderTemplateMetadataCompleted {
        add { anu += value; }
        remove { anu -= value; }
    }

    /// <remarks/>
    public event getJobOrderTemplateDataIdsCompletedEventHandler getJobOrderTemplateDataIdsCompleted {
        add { anv += value; }
        remove { anv -= value; }
    }

    /// <remarks/>
    public event getJobOrderTemplateDataCompletedEventHandler getJobOrderTemplateDataCompleted {
        add { anw += value; }
        remove { anw -= value; }
    }

    /// <remarks/>
    public event getUserTemplateIdsCompletedEventHandler getUserTemplateIdsCompleted {
        add { anx += value; }
        remove { anx -= value; }
    }

    /// <remarks/>
    public event getJobOrderMetadataCompletedEventHandler getJobOrderMetadataCompleted {
        // This event keeps its handlers in anh, not in the field after anx. Each event needs its
        // own field, or one operation's completion would run another's handlers.
        add { anh += value; }
        remove { anh -= value; }
    }
    }
}
