using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace IXRIRIX.Common.Windows.Platform
{
    /// <summary>
    /// A named mutex that every process of the machine sees: Windows' own; off Windows, where Mono's
    /// named mutexes belong to one process, an exclusive flock on a file of that name in the temporary
    /// folder, which the system lets go when the process ends.
    /// </summary>
    public sealed class InstanceMutex : IDisposable
    {
        private readonly Mutex _mutex;
        private readonly string _path;
        private int _fd = -1;

        public InstanceMutex(string name)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                _mutex = new Mutex(false, name);
            else
                _path = Path.Combine(Path.GetTempPath(), name + ".lock");
        }

        /// <summary>True when this process holds it now (off Windows the lock is tried once, without waiting).</summary>
        public bool WaitOne(int millisecondsTimeout, bool exitContext)
        {
            if (_mutex != null)
                return _mutex.WaitOne(millisecondsTimeout, exitContext);
            if (_fd >= 0)
                return true;
            var fd = open(_path, O_RDWR | O_CREAT, 0x180);
            if (fd >= 0 && flock(fd, LOCK_EX | LOCK_NB) != 0)
            {
                close(fd);
                return false;
            }
            _fd = fd;
            return true;
        }

        public void Dispose()
        {
            _mutex?.Dispose();
            if (_fd >= 0)
                close(_fd);
            _fd = -1;
        }

        private const int O_RDWR = 2, O_CREAT = 0x40, LOCK_EX = 2, LOCK_NB = 4;

        [DllImport("libc")]
        private static extern int open(string path, int flags, int mode);

        [DllImport("libc")]
        private static extern int flock(int fd, int operation);

        [DllImport("libc")]
        private static extern int close(int fd);
    }
}
