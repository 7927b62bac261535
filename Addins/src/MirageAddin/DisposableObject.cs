namespace Addins.MirageAddin
{
    using System;

    /// <summary>
    /// Provides support for the IDisposable pattern on any object.
    /// </summary>
    internal class DisposableObject : IDisposable
    {
        private bool          disposedValue;
        private object        _state;

        internal DisposableObject(object state)
        {
            _state=state;
        }

        /// <summary>
        /// Runs its body at most once, so calling Dispose again never disposes the held state a
        /// second time.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // When false, the state is dropped without being disposed; only the explicit
                // Dispose path releases it.
                if (disposing)
                {
                    (_state as IDisposable)?.Dispose();
                }

                // Release the reference to the state
                _state=null;

                // Dispose complete
                disposedValue=true;
            }
        }

        #region IDisposable

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // The class declares no finalizer, so this only matters for derived classes that add
            // one.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable
    }
}
