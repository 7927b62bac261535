/*
 * Declares completion events on a SOAP-over-HTTP client proxy, one event per remote operation name
 * across the activity, relation and relationship groups. Each event has its own handler delegate
 * type. Connection settings such as URL, timeout and credentials come from the
 * SoapHttpClientProtocol base class.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Addins.PerfectViewService
{
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        /// <summary>
        /// This is a field-like event, so it stays null until a handler subscribes, and any code
        /// raising it must check for null first; the same holds for every event below.
        /// </summary>
        public event ActivitySearchByFieldCompletedEventHandler ActivitySearchByFieldCompleted;

        public event ActivityGetAttachmentsCompletedEventHandler ActivityGetAttachmentsCompleted;

        public event ActivityGetNotesCompletedEventHandler ActivityGetNotesCompleted;

        public event RelationGetAllCompletedEventHandler RelationGetAllCompleted;

        /// <summary>
        /// Each Modified event has a separate delegate type from its same-named counterpart, so
        /// subscribing to one does not subscribe to the other.
        /// </summary>
        public event RelationGetModifiedCompletedEventHandler RelationGetModifiedCompleted;

        public event RelationGetCompletedEventHandler RelationGetCompleted;

        public event RelationGetImageCompletedEventHandler RelationGetImageCompleted;

        public event RelationGetTelephoneNumbersCompletedEventHandler RelationGetTelephoneNumbersCompleted;

        /// <summary>
        /// The combined search-and-telephone operation gets its own event rather than reusing the
        /// separate search and telephone events.
        /// </summary>
        public event RelationSearchByNameAndGetTelephoneNumbersCompletedEventHandler RelationSearchByNameAndGetTelephoneNumbersCompleted;

        public event RelationSearchByFieldCompletedEventHandler RelationSearchByFieldCompleted;

        public event RelationSearchByNameCompletedEventHandler RelationSearchByNameCompleted;

        public event RelationSearchByTelephoneCompletedEventHandler RelationSearchByTelephoneCompleted;

        public event RelationGetParentRelationshipsCompletedEventHandler RelationGetParentRelationshipsCompleted;

        public event RelationGetChildRelationshipsCompletedEventHandler RelationGetChildRelationshipsCompleted;

        public event RelationGetChildRelationshipsModifiedCompletedEventHandler RelationGetChildRelationshipsModifiedCompleted;

        public event RelationGetActivitiesCompletedEventHandler RelationGetActivitiesCompleted;

        public event RelationGetActivitiesModifiedCompletedEventHandler RelationGetActivitiesModifiedCompleted;

        public event RelationGetMarksCompletedEventHandler RelationGetMarksCompleted;

        public event RelationGetMarksModifiedCompletedEventHandler RelationGetMarksModifiedCompleted;

        public event RelationGetTelephoneBookCompletedEventHandler RelationGetTelephoneBookCompleted;

        public event RelationGetAttachmentsCompletedEventHandler RelationGetAttachmentsCompleted;

        public event RelationGetNotesCompletedEventHandler RelationGetNotesCompleted;

        /// <summary>
        /// Relationship events follow the same pattern as the relation events: a get-all, a
        /// modified, a single get, and paired employee events.
        /// </summary>
        public event RelationshipGetAllCompletedEventHandler RelationshipGetAllCompleted;

        public event RelationshipGetModifiedCompletedEventHandler RelationshipGetModifiedCompleted;

        public event RelationshipGetCompletedEventHandler RelationshipGetCompleted;

        public event RelationshipGetEmployeesCompletedEventHandler RelationshipGetEmployeesCompleted;

        public event RelationshipGetEmployeesModifiedCompletedEventHandler RelationshipGetEmployeesModifiedCompleted;
    }
}
