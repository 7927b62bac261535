using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.Windows.Views
{
    /// <summary>
    /// Base of the WinForms windows: a view its presenter binds, with its fragments and its saved
    /// place on screen.
    /// </summary>
    public class FormView : Form, IView
    {
        private StateObject _state;

        public StateObject State
        {
            get => _state;
            set
            {
                _state = value;
                // StateChanged is raised on every set, also when the same object is set again.
                StateChanged.Raise(this);
            }
        }

        public event EventHandler StateChanged;

        public string Title
        {
            get => Text;
            set => Text = value;
        }

        public virtual bool IsRoot => false;

        public virtual IEnumerable<IFragment> Fragments => Enumerable.Empty<IFragment>();

        public event EventHandler<FragmentEventArgs> FragmentAdded;

        public event EventHandler<FragmentEventArgs> FragmentRemoved;

        public event EventHandler Gone;

        public event EventHandler VisualStateChanged;

        public virtual void Attached()
        {
        }

        public virtual void Detached()
        {
        }

        /// <summary>
        /// Keeps where the window is and how big.
        /// </summary>
        public virtual void SaveVisualState(Dictionary<string, string> dict)
        {
            // RestoreBounds keeps the normal place of a maximized or minimized window, so that
            // place is saved and not the full-screen or minimized one.
            var b = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            // Saved as "left,top,width,height", for example "100,50,800,600"; LoadVisualState
            // reads the same form.
            dict["Bounds"] = $"{b.Left},{b.Top},{b.Width},{b.Height}";
        }

        public virtual void LoadVisualState(Dictionary<string, string> dict)
        {
            var parts = dict.GetValueOrDefault("Bounds", null)?.Split(',');
            // A missing entry, a wrong field count or any non-integer leaves the default position.
            if (parts?.Length == 4 && parts.All(p => int.TryParse(p, out _)))
            {
                var v = parts.Select(int.Parse).ToArray();
                // Without Manual the form's start position would override the saved Bounds when it
                // is shown.
                StartPosition = FormStartPosition.Manual;
                Bounds = new Rectangle(v[0], v[1], v[2], v[3]);
                // A saved place can lie off-screen once the screens have changed.
                EnsureOnScreen();
            }
        }

        /// <summary>
        /// Navigating to an open view brings it back.
        /// </summary>
        public virtual void ShowAgain()
        {
            Show();
            // Show alone does not restore a minimized window.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }

            Activate();
        }

        protected void RaiseVisualStateChanged() => VisualStateChanged.Raise(this);

        /// <summary>
        /// Moves the window back inside the working area of its screen.
        /// </summary>
        protected void EnsureOnScreen()
        {
            var area = Screen.FromRectangle(Bounds).WorkingArea;
            // Example: an area from 0 to 1920, Width 800 and Left 1500 give min(1500, 1120) =
            // 1120; a window wider than the area snaps to area.Left.
            var left = Math.Max(area.Left, Math.Min(Left, area.Right - Width));
            var top = Math.Max(area.Top, Math.Min(Top, area.Bottom - Height));
            if (left != Left || top != Top)
            {
                Location = new Point(left, top);
            }
        }

        protected override void OnMove(System.EventArgs e)
        {
            base.OnMove(e);
            // Every move reports the change, while resizing reports only once a drag ends.
            RaiseVisualStateChanged();
        }

        protected override void OnResizeEnd(System.EventArgs e)
        {
            base.OnResizeEnd(e);
            RaiseVisualStateChanged();
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            Gone.Raise(this);
        }
    }
}
