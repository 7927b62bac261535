using System;

namespace IXRIRIX.Common.Presentation
{
    /// <summary>
    /// How the view service finds or makes a view on navigation. The parts of the program spell the
    /// three ways differently; the spellings are aliases of the same values.
    /// </summary>
    public enum ViewCreationMethod
    {
        /// <summary>A new view on every navigation.</summary>
        AlwaysCreateNew = 0,
        EveryTime = AlwaysCreateNew,
        CreateInstance = AlwaysCreateNew,
        CreateHandle = AlwaysCreateNew,

        /// <summary>An open view of the type is reused.</summary>
        ReuseByType = 1,
        Singleton = ReuseByType,
        ApplicationAskedView = ReuseByType,
        ManualOrExtension = ReuseByType,

        /// <summary>An open view whose state equals the navigation state is reused.</summary>
        ReuseByStateObject = 2,
        Creatable = ReuseByStateObject,
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ViewBehaviourAttribute : Attribute
    {
        public ViewBehaviourAttribute(ViewCreationMethod viewCreationMethod)
        {
            ViewCreationMethod = viewCreationMethod;
        }

        public ViewCreationMethod ViewCreationMethod { get; }

        /// <summary>
        /// False for views that decide themselves when to show (e.g. after their content loaded).
        /// </summary>
        public bool ShowOnNavigate { get; set; } = true;

        /// <summary>
        /// The view's visual state is saved and given back when it is created again.
        /// </summary>
        public bool Restorable { get; set; }
    }
}
