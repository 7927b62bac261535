using System;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.Views
{
    /// <summary>
    /// Makes views (with their presenters) by type or by <see cref="ViewRole"/>.
    /// </summary>
    public interface IViewFactory
    {
        IView CreateView(string role);

        IView CreateView(Type viewType);

        /// <summary>
        /// Throws for a role no view is registered for.
        /// </summary>
        Type GetViewTypeByRole(string role);
    }
}
