using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Windows.Controls;
using IXRIRIX.Presentation.ViewModels;

namespace IXRIRIX.Presentation.Windows.Controls
{
    /// <summary>
    /// The presence window's title bar: pin (dock as app bar), minimise and close buttons, and
    /// dragging the window.
    /// </summary>
    public class PresenceHeaderControl : UserControl
    {
        private readonly Button _pin = new Button { Text = "\u2302", Dock = DockStyle.Right, Width = 28, FlatStyle = FlatStyle.Flat };
        private readonly Button _minimize = new Button { Text = "_", Dock = DockStyle.Right, Width = 28, FlatStyle = FlatStyle.Flat };
        private readonly Button _close = new Button { Text = "\u00d7", Dock = DockStyle.Right, Width = 28, FlatStyle = FlatStyle.Flat };
        private Point? _dragFrom;

        public PresenceHeaderControl()
        {
            Height = 28;
            Controls.AddRange(new Control[] { _pin, _minimize, _close });
            _pin.Click += (s, e) => Pin.Raise(this);
            _minimize.Click += (s, e) => Minimize.Raise(this);
            _close.Click += (s, e) => Close.Raise(this);
        }

        [DefaultValue(true)]
        public bool CanPin { get => _pin.Visible; set => _pin.Visible = value; }

        [DefaultValue(true)]
        public bool CanMinimize { get => _minimize.Visible; set => _minimize.Visible = value; }

        [DefaultValue(true)]
        public bool CanMove { get; set; } = true;

        public event EventHandler Pin;

        public event EventHandler Close;

        public event EventHandler Minimize;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragFrom = CanMove && e.Button == MouseButtons.Left ? e.Location : (Point?)null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var form = FindForm();
            if (_dragFrom is Point from && form != null)
            {
                form.Location = new Point(form.Left + e.X - from.X, form.Top + e.Y - from.Y);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragFrom = null;
        }
    }

    /// <summary>
    /// The tray menu's search box. The query is passed on a moment after typing stops
    /// (<see cref="DelayedSearchQueryChanged"/>); Enter raises <see cref="SearchAction"/>.
    /// </summary>
    public class SearchControl : UserControl
    {
        private readonly WatermarkTextBox _textBox = new WatermarkTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, Watermark = "Search" };
        private Color _searchBackColor = Color.White;
        private CancellationTokenSource _delay;

        public SearchControl()
        {
            Controls.Add(_textBox);
            // A delay on the UI thread's context, not a Windows Forms timer: under Mono those don't
            // tick while the main form (the hidden tray window) has never been shown.
            _textBox.TextChanged += async (s, e) =>
            {
                _delay?.Cancel();
                var delay = _delay = new CancellationTokenSource();
                try
                {
                    await Task.Delay(300, delay.Token);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
                DelayedSearchQueryChanged.Raise(this);
            };
            _textBox.EnterPressed += (s, e) => SearchAction.Raise(this, e);
            _textBox.GotFocus += (s, e) => IsSearchActivated = true;
        }

        public string SearchQuery
        {
            get => _textBox.Text;
            set => _textBox.Text = value ?? string.Empty;
        }

        [Browsable(false)]
        public bool IsSearchActivated { get; private set; }

        [Browsable(false)]
        public IntPtr SearchTextBoxHandle => _textBox.Handle;

        /// <summary>
        /// Paints the cell around the box in the box's colour.
        /// </summary>
        [Browsable(false)]
        public Brush SearchBackColor => new SolidBrush(_searchBackColor);

        /// <summary>
        /// Focuses an empty search box.
        /// </summary>
        public void ActivateEmptySearch()
        {
            SearchQuery = string.Empty;
            IsSearchActivated = true;
            _textBox.Focus();
        }

        public event EventHandler DelayedSearchQueryChanged;

        public event EventHandler<WatermarkTextBox.EnterPressedEventArgs> SearchAction;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _delay?.Cancel();
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A tile of the contact preview's field list: name, value and, for phone, e-mail and web
    /// fields, a link that raises <see cref="ActionClicked"/>.
    /// </summary>
    public class ContactFieldItemControl : UserControl
    {
        private readonly Label _name = new Label { Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.Gray };
        private readonly LinkLabel _value = new LinkLabel { Dock = DockStyle.Top, AutoSize = true };
        private ContactFieldViewModel _viewModel;

        public ContactFieldItemControl()
        {
            Controls.Add(_value);
            Controls.Add(_name);
            _value.LinkClicked += (s, e) => ActionClicked?.Invoke(this, System.EventArgs.Empty);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContactFieldViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                _name.Text = value?.TranslatedName;
                _value.Text = value?.Value;
                _value.LinkArea = value?.HasAction == true ? new LinkArea(0, _value.Text.Length) : new LinkArea(0, 0);
            }
        }

        /// <summary>
        /// Fits the height to the two lines.
        /// </summary>
        public void AdjustHeight()
        {
            Height = _name.PreferredHeight + _value.PreferredHeight + Padding.Vertical;
        }

        public event EventHandler ActionClicked;
    }
}
