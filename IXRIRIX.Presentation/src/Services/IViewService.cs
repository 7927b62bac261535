using System;
using System.Threading.Tasks;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.Services
{
    /// <summary>
    /// Opens views, reusing open ones as their <see cref="ViewBehaviourAttribute"/> says.
    /// <paramref name="context"/> is who asks (a presenter, the add-in host ...).
    /// </summary>
    public interface IViewService : IDisposable
    {
        Task NavigateTo(Type viewType, object context, StateObject state = null);

        Task NavigateTo(string role, object context, StateObject state = null);

        /// <summary>
        /// Reopens the views that were open when the application last ended.
        /// </summary>
        Task Restore(object context);
    }
}
