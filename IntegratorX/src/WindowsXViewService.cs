/*
 * Opens and tracks the application's web-window views. Navigate picks a view by its
 * ViewBehaviourAttribute: always new, reused by type, or reused by an equal state object. If none
 * fits, it creates one, waits for its content and shows it, and a new root view replaces the
 * application context's main form. Open views are tracked through their form's handle events. For
 * restorable views, layout is captured on each visual-state change and on close, keyed by type
 * name plus saved state. All entries are then written as JSON to the Views preference, and a new
 * view with a matching key reloads the layout kept in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Device.UcOne;
using IntegratorX.Properties;
using Newtonsoft.Json;
using IXRIRIX.Common;
using IXRIRIX.Common.Analytics;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Views;
using IXRIRIX.Presentation.X;
using IXRIRIX.Presentation.X.Views;
using Application = System.Windows.Forms.Application;
using WinFormsApplication = System.Windows.Forms.Application;

namespace IntegratorX
{
    public class WindowsXViewService : IViewService
    {
        private readonly WinApp _app;

        private readonly IViewFactory _viewFactory;

        /// <summary>
        /// Views whose form currently has a window handle; searched for reuse and disposed by
        /// Dispose.
        /// </summary>
        private readonly HashSet<BaseView> _openedForms = new HashSet<BaseView>();

        /// <summary>
        /// Latest visual state per view id, where the id is the type full name, a colon and the
        /// saved state text; filled only by this service's own saves.
        /// </summary>
        private readonly Dictionary<string, ViewVisualState> _viewStates = new Dictionary<string, ViewVisualState>();

        [Serializable]
        private class ViewVisualState
        {
            public ViewVisualState(string viewTypeFullName, string savedStateObject)
            {
                ViewTypeFullName = viewTypeFullName;
                SavedStateObject = savedStateObject;
            }

            public string ViewTypeFullName { get; }
            public string SavedStateObject { get; }
            public Dictionary<string, string> VisualState { get; set; }
            public bool IsClosed { get; set; }
        }

        public WindowsXViewService(
            WinApp app,
            IViewFactory viewFactory
        )
        {
            _app = app;
            _viewFactory = viewFactory;
        }

        public Task NavigateTo(Type viewType, object context, StateObject state = null)
        {
            return Navigate(viewType, context, state);
        }

        public Task NavigateTo(string role, object context, StateObject state = null)
        {
            return Navigate(_viewFactory.GetViewTypeByRole(role), context, state);
        }
        public Task Restore(object context)
        {
            return Task.CompletedTask;
        }

        private Task Navigate(Type viewType, object context, StateObject state = null)
        {
            // Views without the attribute default to reuse by type and are shown on navigate.
            var behaviour = viewType.GetCustomAttribute<ViewBehaviourAttribute>() ?? new ViewBehaviourAttribute(ViewCreationMethod.ReuseByType)
            {
                ShowOnNavigate = true
            };

            var isNew = false;
            BaseView navigateToView = null;

            switch (behaviour.ViewCreationMethod)
            {
                case ViewCreationMethod.AlwaysCreateNew:
                    break;
                case ViewCreationMethod.ReuseByType:
                    // Reuses the first open view that is an instance of the requested type,
                    // subclasses included.
                    navigateToView = _openedForms.FirstOrDefault(viewType.IsInstanceOfType);
                    break;
                case ViewCreationMethod.ReuseByStateObject:
                    // This mode needs a state; a null one throws instead of matching a view.
                    state.ThrowIfNull("State!");
                    // Matches through the state object's Equals, so navigations with equal states
                    // land on the same window.
                    navigateToView = _openedForms.Where(w => w.State != null).FirstOrDefault(w => w.State != null && w.State.Equals(state));
                    break;
                default:
                    break;
            }

            if (navigateToView == null)
            {
                navigateToView = (BaseView)_viewFactory.CreateView(viewType);
                navigateToView.WaitForContentLoaded();

                isNew = true;
            }

            // Reused views also receive the new state; with a null argument, their state is
            // cleared.
            navigateToView.State = state;

            var form = (Form)navigateToView.NativeWebWindow;

            // The set ignores repeated adds, so a view added both here and directly below appears
            // once.
            form.HandleCreated += (sender, args) =>
            {
                _openedForms.Add(navigateToView);
            };

            form.HandleDestroyed += NavigateToViewFormOnHandleDestroyed;

            // A form that already has a handle will not raise HandleCreated again, so it is added
            // directly.
            if (form.IsHandleCreated)
            {
                _openedForms.Add(navigateToView);
            }

            if (isNew)
            {
                if (behaviour.Restorable)
                {
                    form.FormClosed += OnFormClosed;
                    form.Load += OnFormLoad;

                    // For example, type Views.Dialog with no state gets the id "Views.Dialog:",
                    // and with a state saving to "s1" it gets "Views.Dialog:s1".
                    var id = CalculateViewId(navigateToView.GetType().FullName, navigateToView.State);

                    if (_viewStates.TryGetValue(id, out var state2))
                    {
                        navigateToView.LoadVisualState(state2.VisualState);
                    }
                }

                // The new form becomes MainForm before the old one closes, so closing the old form
                // does not end Application.Run.
                if (navigateToView.IsRoot)
                {
                    var old = _app.Context.MainForm;
                    _app.Context.MainForm = form;
                    old?.Close();
                }
            }

            if (behaviour.ShowOnNavigate)
            {
                if (navigateToView.IsRoot)
                {
                    form.Show();
                }
                else
                {
                    form.Show();
                    form.Visible = true;
                    form.BringToFront();
                    form.Activate();
                    // Setting TopMost on and then back to its earlier value raises the window
                    // above others without pinning it on top.
                    var before = form.TopMost;
                    form.TopMost = true;
                    form.TopMost = before;
                }
            }

            return Task.CompletedTask;
        }

        private void NavigateToViewFormOnHandleDestroyed(object sender, EventArgs e)
        {
            // Drops the view whose native window is the destroyed form, so a closed view is never
            // offered for reuse.
            _openedForms.RemoveWhere(w => w.NativeWebWindow == sender.Cast<Form>());
        }
        
        private void OnVisualStateChanged(object sender, EventArgs e)
        {
            SaveViewState(sender.Cast<IView>());
        }

        /// <summary>
        /// Visual-state tracking starts only after the form has loaded; the sender is cast to
        /// IView, so a restorable view's form must implement it.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            ((IView)sender).VisualStateChanged += OnVisualStateChanged;
        }

        /// <summary>
        /// Detaches all three handlers, then saves a final state marked as closed.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            var form = (Form) sender;
            
            form.FormClosed -= OnFormClosed;
            form.Load -= OnFormLoad;

            var view = (IView)form;
            view.VisualStateChanged -= OnVisualStateChanged;
            SaveViewState(view, true);
        }
        
        private static string CalculateViewId(IView view)
        {
            return CalculateViewId(view.GetType().FullName, view.State);
        }
        
        private static string CalculateViewId(string type, StateObject state = null)
        {
           // A null state and a null Save result both leave the part after the colon empty.
           return  $"{type}:{state?.Save()}";
        }
        
        /// <summary>
        /// Replaces any earlier entry with the same id, then rewrites the whole preference, so
        /// every change persists all known views.
        /// </summary>
        private void SaveViewState(IView view, bool isClosed = false)
        {
            var viewId = CalculateViewId(view);
            var state = new Dictionary<string, string>();
            
            view.SaveVisualState(state);
            
            _viewStates[viewId] = new ViewVisualState(view.GetType().FullName, view.State?.Save())
            {
                IsClosed = isClosed,
                VisualState = state
            };
            
            Save();
        }

        private void Save()
        {
            var json= JsonConvert.SerializeObject(new List<ViewVisualState>(_viewStates.Values));
            
            Preferences.Default.SetString((PreferencesKey)"Views", json);
        }
        
        /// <summary>
        /// Disposes each tracked view that is IDisposable; iterating over an array copy keeps the
        /// loop valid if disposal destroys handles and removes entries from the set.
        /// </summary>
        public void Dispose()
        {
            _openedForms.ToArray().OfType<IDisposable>().ForEach(f => f.Dispose());
        }
    }
}
