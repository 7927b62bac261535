namespace IXRIRIX.Domain.Models
{
    /// <summary>
    /// A directory contact as the WinForms views name it (by id).
    /// </summary>
    public class ContactModel
    {
        public ContactModel(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public override string ToString() => Id;
    }
}

namespace IXRIRIX.Domain.Services
{
    // Imported by the add-CRM-integration page without a type used from it.
    internal static class NamespaceMarker
    {
    }
}
