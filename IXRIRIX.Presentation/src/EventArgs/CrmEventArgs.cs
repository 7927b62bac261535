using System;
using IXRIRIX.Presentation.ViewModels;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.EventArgs
{
    /// <summary>
    /// Asks for a record to be saved or deleted.
    /// </summary>
    public class AddressBookRecordOpAsyncEventArgs : AsyncEventArgs
    {
        public enum OpType
        {
            Update,
            Delete,
        }

        public AddressBookRecordOpAsyncEventArgs(AddressBookRecordViewModel record, OpType op)
        {
            Record = record;
            Op = op;
        }

        public AddressBookRecordViewModel Record { get; }

        public OpType Op { get; }
    }

    /// <summary>
    /// A test search (or action) of a CRM add-in for <see cref="Text"/>; the records found come back
    /// through <see cref="Completed"/>.
    /// </summary>
    public class TestSearchEventArgs : System.EventArgs
    {
        public TestSearchEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public Func<System.Threading.Tasks.Task<bool>> Starting { get; set; }

        public Action<CrmAddressBookRecordModel[], Exception> Completed { get; set; }
    }
}
