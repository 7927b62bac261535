using System;
using System.Threading.Tasks;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Misc
{
    public delegate Task AsyncErrorHandler(object sender, Exception exception);

    /// <summary>
    /// An object (a connection) shared by concurrent callers: updates replace it one at a time,
    /// readers use it together between updates. <c>throwAny</c> decides whether a failure reaches
    /// the caller; when it doesn't, the failure is logged and the call gives the default result.
    /// </summary>
    public class AsyncLocked<T> where T : class
    {
        private readonly AsyncReaderWriterLock _lock = new AsyncReaderWriterLock();
        private T _object;

        /// <summary>The current object, read without waiting.</summary>
        public T Current => _object;

        public async Task UpdateObject(Func<T, Task<T>> update)
        {
            using (await _lock.WriterLockAsync().ConfigureAwait(false))
            {
                _object = await update(_object).ConfigureAwait(false);
            }
        }

        /// <summary>Replaces the object with Item2 and returns Item1.</summary>
        public async Task<TR> UpdateObjectForResult<TR>(Func<T, Task<Tuple<TR, T>>> update)
        {
            using (await _lock.WriterLockAsync().ConfigureAwait(false))
            {
                var r = await update(_object).ConfigureAwait(false);
                _object = r.Item2;
                return r.Item1;
            }
        }

        /// <summary>
        /// Runs <paramref name="action"/> alone with the object. When it fails, the object is
        /// replaced by what <paramref name="onException"/> returns for it.
        /// </summary>
        public Task UpdateObjectOnException(Func<T, Task> action, Func<T, Exception, Task<T>> onException, bool throwAny = true)
        {
            return UpdateObjectForResultOnException(async o =>
            {
                await action(o).ConfigureAwait(false);
                return true;
            }, onException, throwAny);
        }

        public async Task<TR> UpdateObjectForResultOnException<TR>(Func<T, Task<TR>> action, Func<T, Exception, Task<T>> onException, bool throwAny = true)
        {
            using (await _lock.WriterLockAsync().ConfigureAwait(false))
            {
                var o = _object;
                try
                {
                    return await action(o).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    _object = await onException(o, e).ConfigureAwait(false);
                    if (throwAny) throw;
                    Logger.Exception(e);
                    return default;
                }
            }
        }

        /// <summary>
        /// Runs <paramref name="action"/> with the object, alongside other readers. With
        /// <paramref name="throwAny"/> a missing object throws; without, null is passed in.
        /// </summary>
        public async Task ReaderLock(Func<T, Task> action, bool throwAny = false)
        {
            await ReaderLockForResult(async o =>
            {
                await action(o).ConfigureAwait(false);
                return true;
            }, throwAny).ConfigureAwait(false);
        }

        public async Task<TR> ReaderLockForResult<TR>(Func<T, Task<TR>> action, bool throwAny = false)
        {
            using (await _lock.ReaderLockAsync().ConfigureAwait(false))
            {
                var o = _object;
                try
                {
                    if (o == null && throwAny)
                    {
                        throw new InvalidOperationException(typeof(T).Name + " is not available");
                    }
                    return await action(o).ConfigureAwait(false);
                }
                catch (Exception e) when (!throwAny)
                {
                    Logger.Exception(e);
                    return default;
                }
            }
        }
    }
}
