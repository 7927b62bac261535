using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IXRIRIX.Common.Windows.Components
{
    /// <summary>Esc closes (or, with <see cref="Hide"/>, hides) the owner form unless an EscapePressed handler cancels.</summary>
    public class CloseOnEscComponent : Component
    {
        private Form _owner;

        public CloseOnEscComponent(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler<CancelEventArgs> EscapePressed;

        public bool Hide { get; set; }

        public Form Owner
        {
            get => _owner;
            set
            {
                // The previous owner is unhooked so that reassigning Owner does not leave two
                // forms reacting to Esc.
                if (_owner != null) _owner.KeyDown -= OnKeyDown;
                _owner = value;
                if (_owner == null) return;
                // KeyPreview lets the form see Esc before the focused control does.
                _owner.KeyPreview = true;
                _owner.KeyDown += OnKeyDown;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape) return;
            var args = new CancelEventArgs();
            EscapePressed?.Invoke(this, args);
            // A cancelled Esc is not marked handled, so it goes on to the focused control.
            if (args.Cancel) return;
            e.Handled = true;
            if (Hide) _owner.Hide();
            else _owner.Close();
        }
    }

    /// <summary>Lets the user resize a borderless owner form by dragging its grip edge (<see cref="GripSize"/> pixels).</summary>
    public class ResizableFormComponent : Component
    {
        public enum GripLocation
        {
            Bottom,
        }

        private Form _owner;
        private Point? _dragStart;
        private Size _startSize;

        public ResizableFormComponent(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; } = true;

        public int GripSize { get; set; } = 4;

        public GripLocation Grip { get; set; }

        public Form Owner
        {
            get => _owner;
            set
            {
                if (_owner != null)
                {
                    _owner.MouseDown -= OnMouseDown;
                    _owner.MouseMove -= OnMouseMove;
                    _owner.MouseUp -= OnMouseUp;
                }
                _owner = value;
                if (_owner == null) return;
                _owner.MouseDown += OnMouseDown;
                _owner.MouseMove += OnMouseMove;
                _owner.MouseUp += OnMouseUp;
            }
        }

        /// <summary>
        /// The grip is the bottom GripSize rows of the client area. With a client height of 300 and
        /// GripSize 4, that is y 296 and below.
        /// </summary>
        private bool OnGrip(Point p) => Enabled && p.Y >= _owner.ClientSize.Height - GripSize;

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !OnGrip(e.Location)) return;
            // Screen coordinates are used, so the drag delta does not depend on the form's own
            // position or size.
            _dragStart = Control.MousePosition;
            _startSize = _owner.Size;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragStart is Point start)
            {
                // For example, a start height of 300 with the mouse now 50 px lower gives 350.
                var height = _startSize.Height + Control.MousePosition.Y - start.Y;
                // The height never goes below MinimumSize.Height.
                _owner.Height = Math.Max(_owner.MinimumSize.Height, height);
                return;
            }
            // The cursor changes only while not dragging, showing the resize shape over the grip.
            _owner.Cursor = OnGrip(e.Location) ? Cursors.SizeNS : Cursors.Default;
        }

        /// <summary>
        /// Releasing any button ends the drag.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e) => _dragStart = null;
    }

    /// <summary>Moves the form of <see cref="Control"/> while the user drags that control.</summary>
    public class BorderlessFormMoveComponent : Component
    {
        private Control _control;
        private Point? _dragStart;
        private Point _startLocation;

        public BorderlessFormMoveComponent(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; } = true;

        public Control Control
        {
            get => _control;
            set
            {
                if (_control != null)
                {
                    _control.MouseDown -= OnMouseDown;
                    _control.MouseMove -= OnMouseMove;
                    _control.MouseUp -= OnMouseUp;
                }
                _control = value;
                if (_control == null) return;
                _control.MouseDown += OnMouseDown;
                _control.MouseMove += OnMouseMove;
                _control.MouseUp += OnMouseUp;
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            var form = _control.FindForm();
            // A control that is not yet on a form does not start a drag.
            if (!Enabled || e.Button != MouseButtons.Left || form == null) return;
            // Screen coordinates are needed because the form moves under the mouse, which would
            // shift client coordinates after every move.
            _dragStart = Control.MousePosition;
            _startLocation = form.Location;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!(_dragStart is Point start)) return;
            var p = Control.MousePosition;
            // For example, a form at (100,100) with the mouse going from (500,400) to (520,390)
            // moves to (120,90).
            _control.FindForm().Location = new Point(_startLocation.X + p.X - start.X, _startLocation.Y + p.Y - start.Y);
        }

        private void OnMouseUp(object sender, MouseEventArgs e) => _dragStart = null;
    }

    /// <summary>
    /// Docks the owner form as a bar along the top or bottom edge of its screen's working area, full width, on top;
    /// undocking puts it back where it was (or, with Undock(false), leaves it where it is).
    /// </summary>
    public class AppBarComponent : Component
    {
        public enum AppBarEdges
        {
            Top,
            Bottom,
        }

        private Rectangle _undockedBounds;

        public AppBarComponent(IContainer container)
        {
            container.Add(this);
        }

        public Form Owner { get; set; }

        public bool IsAppbarMode { get; private set; }

        public void Dock(AppBarEdges edge)
        {
            // Bounds are saved only on the first dock, so re-docking to the other edge still
            // restores the place the form had before docking.
            if (!IsAppbarMode) _undockedBounds = Owner.Bounds;
            var area = Screen.FromControl(Owner).WorkingArea;
            // The form keeps its height. At the bottom, a working-area bottom of 1040 and a height
            // of 40 put its top at 1000.
            Owner.Bounds = new Rectangle(area.Left, edge == AppBarEdges.Top ? area.Top : area.Bottom - Owner.Height, area.Width,
                Owner.Height);
            Owner.TopMost = true;
            IsAppbarMode = true;
        }

        public void Undock() => Undock(true);

        public void Undock(bool restoreBounds)
        {
            // Undocking twice does nothing, so the saved bounds are applied at most once per dock.
            if (!IsAppbarMode) return;
            IsAppbarMode = false;
            if (restoreBounds) Owner.Bounds = _undockedBounds;
        }
    }

    /// <summary>Raises <see cref="WorkingAreaChanged"/> when the working area of a screen changes (taskbars, resolution, screens).</summary>
    public class WorkingAreaWatcher : Component
    {
        /// <summary>
        /// This is a Windows Forms timer, so ticks, and the event, come on the UI thread about once
        /// a second.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 1000 };
        /// <summary>
        /// The initial snapshot means the first tick raises the event only on a real change.
        /// </summary>
        private Rectangle[] _areas = Areas();

        public WorkingAreaWatcher(IContainer container)
        {
            container.Add(this);
            _timer.Tick += (s, e) =>
            {
                var areas = Areas();
                // Areas are compared in AllScreens order, so a change in the number of screens,
                // their order or any one area raises the event.
                if (areas.SequenceEqual(_areas)) return;
                _areas = areas;
                WorkingAreaChanged?.Invoke(this, System.EventArgs.Empty);
            };
            _timer.Start();
        }

        public event EventHandler WorkingAreaChanged;

        private static Rectangle[] Areas() => Screen.AllScreens.Select(s => s.WorkingArea).ToArray();

        protected override void Dispose(bool disposing)
        {
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>Swaps the image of a picture box, label or button while the mouse is over it.</summary>
    [ProvideProperty("HoverImage", typeof(Control))]
    [ProvideProperty("UnhoverImage", typeof(Control))]
    public class HoverImageExtenderProvider : Component, IExtenderProvider
    {
        private readonly Dictionary<Control, Image> _hover = new Dictionary<Control, Image>();
        private readonly Dictionary<Control, Image> _unhover = new Dictionary<Control, Image>();

        /// <summary>
        /// These are the only control types that GetImage and SetImage handle.
        /// </summary>
        public bool CanExtend(object extendee) => extendee is PictureBox || extendee is Label || extendee is ButtonBase;

        public Image GetHoverImage(Control control) => _hover.TryGetValue(control, out var i) ? i : null;

        public void SetHoverImage(Control control, Image image)
        {
            Hook(control);
            _hover[control] = image;
        }

        public Image GetUnhoverImage(Control control) => _unhover.TryGetValue(control, out var i) ? i : null;

        public void SetUnhoverImage(Control control, Image image)
        {
            Hook(control);
            _unhover[control] = image;
            // The image is applied at once only if the mouse is outside the control; otherwise
            // MouseLeave applies it.
            if (!control.ClientRectangle.Contains(control.PointToClient(Control.MousePosition))) SetImage(control, image);
        }

        private void Hook(Control control)
        {
            // A control is hooked once; whichever setter runs second skips subscribing again.
            if (_hover.ContainsKey(control) || _unhover.ContainsKey(control)) return;
            // The control's current image becomes its unhover image, so leaving restores it when
            // only HoverImage was set.
            if (!_unhover.ContainsKey(control)) _unhover[control] = GetImage(control);
            // With no hover image, entering shows the unhover image.
            control.MouseEnter += (s, e) => SetImage(control, GetHoverImage(control) ?? GetUnhoverImage(control));
            control.MouseLeave += (s, e) => SetImage(control, GetUnhoverImage(control));
        }

        private static Image GetImage(Control c) => c is PictureBox p ? p.Image : c is Label l ? l.Image : (c as ButtonBase)?.Image;

        private static void SetImage(Control c, Image image)
        {
            switch (c)
            {
                case PictureBox p: p.Image = image; break;
                case Label l: l.Image = image; break;
                case ButtonBase b: b.Image = image; break;
            }
        }
    }
}
