using System.Threading.Tasks;

namespace IXRIRIX.Common.Storage
{
    /// <summary>
    /// A named store of string and byte values, one per CRM add-in instance or user; values are
    /// read and written asynchronously.
    /// </summary>
    public interface IKeyValueStorage
    {
        Task<byte[]> GetBytes(string key);

        Task SetBytes(string key, byte[] value);

        Task<string> GetString(string key);

        Task SetString(string key, string value);

        Task<string[]> GetAllKeys();

        Task<bool> HasKey(string key);

        Task RemoveKey(string key);
    }
}
