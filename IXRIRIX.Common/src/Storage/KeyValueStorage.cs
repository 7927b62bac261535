using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IXRIRIX.Common.IO;

namespace IXRIRIX.Common.Storage
{
    public interface IKeyValueStorageFactory
    {
        IKeyValueStorage GetCrmAddinStorage(string crmAddinId);
        IKeyValueStorage GetTempStorage(string name);
        IKeyValueStorage GetUserStorage(string username);

        /// <summary>Moves a user's store to another name (the user logs in under a new name).</summary>
        void MoveUserStorage(string oldPath, string newPath);
    }

    /// <summary>Stores in folders below a root: CrmAddins/&lt;id&gt;, Temp/&lt;name&gt;, Users/&lt;username&gt;; one file per key.</summary>
    public class FileKeyValueStorageFactory : IKeyValueStorageFactory
    {
        private readonly FileName _root;

        public FileKeyValueStorageFactory(FileName root)
        {
            _root = root;
        }

        public IKeyValueStorage GetCrmAddinStorage(string crmAddinId) => new FileKeyValueStorage(Folder("CrmAddins", crmAddinId));

        public IKeyValueStorage GetTempStorage(string name) => new FileKeyValueStorage(Folder("Temp", name));

        public IKeyValueStorage GetUserStorage(string username) => new FileKeyValueStorage(Folder("Users", username));

        /// <summary>
        /// Moves only when the old folder exists and the new one doesn't. An existing store under
        /// the new name is never overwritten.
        /// </summary>
        public void MoveUserStorage(string oldPath, string newPath)
        {
            var from = Folder("Users", oldPath);
            var to = Folder("Users", newPath);
            if (Directory.Exists(from.FullPath) && !Directory.Exists(to.FullPath))
                Directory.Move(from.FullPath, to.FullPath);
        }

        /// <summary>
        /// The name is escaped like a key, so a user name "a/b" becomes the folder "a%2Fb" under
        /// Users.
        /// </summary>
        private FileName Folder(string kind, string name) => _root.ChangeKey(kind).ChangeKey(FileKeyValueStorage.ToFileName(name));
    }

    /// <summary>One file per key in a folder (made on the first write); a missing key reads as null.</summary>
    public class FileKeyValueStorage : IKeyValueStorage
    {
        private readonly FileName _folder;
        private readonly object _sync = new object();

        public FileKeyValueStorage(FileName folder)
        {
            _folder = folder;
        }

        /// <summary>Characters a file name can't hold are written as %XX, so every key maps to its own file.</summary>
        internal static string ToFileName(string key)
        {
            // The set of invalid characters depends on the operating system, so the same key can
            // map to different file names on different systems.
            var invalid = Path.GetInvalidFileNameChars();
            var sb = new StringBuilder();
            foreach (var c in key ?? string.Empty)
                sb.Append(invalid.Contains(c) || c == '%' ? $"%{(int)c:X2}" : c.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Reverses the %XX escapes written by ToFileName.
        /// </summary>
        private static string FromFileName(string name) => Uri.UnescapeDataString(name);

        private string PathOf(string key) => _folder.ChangeKey(ToFileName(key)).FullPath;

        public Task<byte[]> GetBytes(string key)
        {
            // A key without a file reads as null.
            lock (_sync)
                return Task.FromResult(File.Exists(PathOf(key)) ? File.ReadAllBytes(PathOf(key)) : null);
        }

        public Task SetBytes(string key, byte[] bytes)
        {
            lock (_sync)
            {
                // The folder is created on the first write.
                Directory.CreateDirectory(_folder.FullPath);
                // A null value is stored as an empty file. It then reads back as empty, not as
                // null.
                File.WriteAllBytes(PathOf(key), bytes ?? new byte[0]);
            }
            return Task.CompletedTask;
        }

        public async Task<string> GetString(string key)
        {
            var bytes = await GetBytes(key).ConfigureAwait(false);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public Task SetString(string key, string value) => SetBytes(key, value == null ? null : Encoding.UTF8.GetBytes(value));

        public Task<string[]> GetAllKeys()
        {
            // Keys come from the file names. A store that has never been written to has no keys.
            lock (_sync)
                return Task.FromResult(Directory.Exists(_folder.FullPath)
                    ? Directory.GetFiles(_folder.FullPath).Select(f => FromFileName(Path.GetFileName(f))).ToArray()
                    : new string[0]);
        }

        public Task<bool> HasKey(string key)
        {
            lock (_sync)
                return Task.FromResult(File.Exists(PathOf(key)));
        }

        public Task RemoveKey(string key)
        {
            // A missing file is no error.
            lock (_sync)
                File.Delete(PathOf(key));
            return Task.CompletedTask;
        }
    }
}
