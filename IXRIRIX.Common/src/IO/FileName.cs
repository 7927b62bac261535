using System;
using System.IO;

namespace IXRIRIX.Common.IO
{
    /// <summary>
    /// A path in the file system: a folder whose entries are reached by key
    /// (<see cref="ChangeKey"/>), or a file.
    /// </summary>
    public sealed class FileName : IEquatable<FileName>
    {
        public FileName(string path)
        {
            FullPath = path ?? throw new ArgumentNullException(nameof(path));
        }

        public string FullPath { get; }

        public static FileName FromPathString(string path) => new FileName(path);

        /// <summary>The user's roaming data folder of this application.</summary>
        public static FileName AppData => new FileName(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), UcEnvironment.AppName));

        /// <summary>The machine-wide data folder of this application.</summary>
        public static FileName ProgramData => new FileName(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), UcEnvironment.AppName));

        public static FileName Temp => new FileName(Path.GetTempPath());

        /// <summary>
        /// The entry called <paramref name="key"/> inside this folder.
        /// </summary>
        public FileName ChangeKey(string key) => new FileName(Path.Combine(FullPath, key));

        public FileInfo ToFileInfo() => new FileInfo(FullPath);

        public DirectoryInfo ToDirectoryInfo() => new DirectoryInfo(FullPath);

        public bool Exists => File.Exists(FullPath);

        /// <summary>
        /// The file's text, or null when there is no such file.
        /// </summary>
        public string ReadAllTextIfExists() => File.Exists(FullPath) ? File.ReadAllText(FullPath) : null;

        public void WriteAllText(string text)
        {
            var dir = Path.GetDirectoryName(FullPath);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(FullPath, text);
        }

        public override string ToString() => FullPath;

        public bool Equals(FileName other) => other != null && string.Equals(FullPath, other.FullPath, StringComparison.Ordinal);

        public override bool Equals(object obj) => Equals(obj as FileName);

        public override int GetHashCode() => FullPath.GetHashCode();
    }
}
