using System;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Core;

namespace IXRIRIX.Common.CrmAddin
{
    /// <summary>Reads the whole address book page by page (for the local cache).</summary>
    public interface ICursorFeature
    {
        ICursor GetCursor(CursorParameters parameters);
    }

    public interface ICursor
    {
        /// <summary>The next page of changes; fewer than MaxPageSize (or none) at the end.</summary>
        Task<CursorOperation[]> MoveNext(CancellationToken token);
    }

    /// <summary>Live lookup of records.</summary>
    public interface ISearchFeature
    {
        Task<AddressBookRecord[]> Search(SearchParameters parameters);
    }

    public interface IActionFeature
    {
        Task DoAction(AddinAction action);
    }

    /// <summary>Actions that log a call as an activity of the record.</summary>
    public interface IActivityActionFeature
    {
        Task DoActivityAction(AddinAction action, CallActivityObject activity);
    }

    public interface IAppointmentFeature
    {
        Task<Appointment[]> GetAppointments(DateTime from, DateTime to);
    }

    /// <summary>Creates, changes and deletes records.</summary>
    public interface IModifyFeature
    {
        AddressBookRecord CreateEmptyRecord(string typeId);

        Task<AddressBookRecord> SaveRecord(AddressBookRecord record);

        Task DeleteRecord(AddressBookRecord record);
    }

    public interface IRelatedDataFeature
    {
        Task<RelatedDataRecord[]> GetRelatedData(AddressBookRecord record, RelatedDataRecordType[] types, int offset, int count);

        Task<RelatedDataRecord[]> GetRelatedDataBySearchParameters(RelatedSearchParameters parameters, RelatedDataRecordType[] types);
    }
}
