using System.Collections.Generic;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.ViewModels
{
    /// <summary>
    /// A view model that does work (watches the domain, loads pictures ...) only while something
    /// shows it: owners activate and deactivate it, the work runs from the first activation to the
    /// last deactivation.
    /// </summary>
    public abstract class ViewModelWithLifecycle : ViewModel
    {
        /// <summary>
        /// Whoever shows the view model (a fragment, a list).
        /// </summary>
        public interface IOwner
        {
        }

        private readonly HashSet<IOwner> _owners = new HashSet<IOwner>();

        public bool IsActive => _owners.Count > 0;

        public void Activate(IOwner owner)
        {
            if (_owners.Add(owner) && _owners.Count == 1)
                OnActivated();
        }

        public void Deactivate(IOwner owner)
        {
            if (_owners.Remove(owner) && _owners.Count == 0)
                OnDeactivated();
        }

        protected virtual void OnActivated()
        {
        }

        protected virtual void OnDeactivated()
        {
        }
    }
}
