using System.Threading.Tasks;
using IXRIRIX.Common.Core;

namespace IXRIRIX.Common.Storage
{
    /// <summary>The user's free-text notes kept by a cloud service.</summary>
    public interface INotesProvider
    {
        string Notes { get; set; }

        Task InitializeNotes(LoginCredentials creds);

        Task SaveNotes();
    }
}
