using System;
using System.Collections.Generic;

namespace IXRIRIX.Common.Presentation
{
    /// <summary>
    /// A part of a view that a presenter binds through its fragment interfaces.
    /// </summary>
    public interface IFragment
    {
        void Attached();

        void Detached();
    }

    /// <summary>
    /// A fragment made of other fragments; presenters bind each of them too.
    /// </summary>
    public interface ICompoundFragment : IFragment
    {
        IEnumerable<IFragment> Fragments { get; }
    }

    /// <summary>
    /// Window geometry and similar per-view settings kept between runs.
    /// </summary>
    public interface IVisualState
    {
        void SaveVisualState(Dictionary<string, string> dict);

        void LoadVisualState(Dictionary<string, string> dict);

        event EventHandler VisualStateChanged;
    }

    /// <summary>
    /// A window. It is itself a fragment, and lists the fragments it is made of.
    /// </summary>
    public interface IView : IFragment, IVisualState
    {
        StateObject State { get; set; }

        event EventHandler StateChanged;

        string Title { get; set; }

        /// <summary>
        /// A root view is the application's main window: navigating to it replaces the previous root.
        /// </summary>
        bool IsRoot { get; }

        IEnumerable<IFragment> Fragments { get; }

        event EventHandler<FragmentEventArgs> FragmentAdded;

        event EventHandler<FragmentEventArgs> FragmentRemoved;

        /// <summary>
        /// Raised once the view is closed for good.
        /// </summary>
        event EventHandler Gone;

        event EventHandler Disposed;
    }

    /// <summary>
    /// Binds a view: the view hands itself over once its content is ready.
    /// </summary>
    public interface IViewPresenter
    {
        IView View { get; set; }
    }

    public class FragmentEventArgs : System.EventArgs
    {
        public FragmentEventArgs(IFragment fragment)
        {
            Fragment = fragment;
        }

        public IFragment Fragment { get; }
    }
}
