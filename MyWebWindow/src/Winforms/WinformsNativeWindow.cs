using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MyWebWindow.Native;
using NativeMenuItem = MyWebWindow.Native.MenuItem;

namespace MyWebWindow.Winforms
{
    /// <summary>
    /// A Windows Forms window holding the platform's browser, filled edge to edge; the
    /// configuration decides border, position, boxes, taskbar entry, sizes, icon and Esc-to-close.
    /// </summary>
    public class WinformsNativeWindow : Form, INativeWebWindow
    {
        private readonly SynchronizationContext _uiContext;
        private readonly bool _closeOnEscape;
        private ContextMenuStrip _contextMenu;

        public WinformsNativeWindow(NativeWindowConfiguration cfg)
        {
            cfg = cfg ?? new NativeWindowConfiguration();
            // Events may be posted before the handle exists (pages load in the view constructor),
            // so the thread's own context carries them until then.
            _uiContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();

            SuspendLayout();
            Text = cfg.Title;
            FormBorderStyle = cfg.Frameless ? FormBorderStyle.None
                : cfg.Resizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
            ControlBox = cfg.ControlBox;
            MinimizeBox = cfg.Minimizable;
            MaximizeBox = cfg.Maximizable;
            ShowInTaskbar = cfg.ShowInTaskbar;
            if (cfg.CenterScreen)
            {
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                StartPosition = FormStartPosition.Manual;
                Location = cfg.Location;
            }
            MinimumSize = cfg.MinSize;
            ClientSize = cfg.Size;
            var icon = ToIcon(cfg.Icon?.Buffer);
            if (icon != null)
                Icon = icon;
            _closeOnEscape = cfg.CloseOnEscape;
            KeyPreview = cfg.CloseOnEscape;

            Browser = Platform.Current.CreateBrowser();
            if (Browser is Control c)
            {
                c.Dock = DockStyle.Fill;
                Controls.Add(c);
            }
            ResumeLayout(false);
            // With handles in place, page events posted during the view's constructor reach this
            // thread's message loop.
            CreateHandle();
        }

        public IBrowser Browser { get; }

        /// <summary>
        /// Components living as long as the window (tray icon and the like); disposed with it.
        /// </summary>
        public IContainer Components { get; } = new Container();

        public string Title
        {
            get => Text;
            set => Text = value;
        }

        public void ExecuteOnUiThread(Action a)
        {
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(a);
            else
                _uiContext.Post(_ => a(), null);
        }

        public void Minimize()
        {
            WindowState = FormWindowState.Minimized;
        }

        public void Maximize()
        {
            WindowState = FormWindowState.Maximized;
        }

        public void ShowContextMenu(NativeMenuItem[] menuItems, Action<NativeMenuItem> onClicked)
        {
            HideContextMenu();
            _contextMenu = new ContextMenuStrip();
            _contextMenu.Items.AddRange(menuItems.Select(m => ToStripItem(m, onClicked)).ToArray());
            _contextMenu.Show(Cursor.Position);
        }

        public void HideContextMenu()
        {
            _contextMenu?.Close();
            _contextMenu?.Dispose();
            _contextMenu = null;
        }

        private static ToolStripItem ToStripItem(NativeMenuItem m, Action<NativeMenuItem> onClicked)
        {
            var item = new ToolStripMenuItem(m.Text) { Tag = m };
            if (m.SubItems != null && m.SubItems.Count > 0)
                item.DropDownItems.AddRange(m.SubItems.Select(s => ToStripItem(s, onClicked)).ToArray());
            else
                item.Click += (s, e) => onClicked?.Invoke(m);
            return item;
        }

        private static Icon ToIcon(byte[] buffer)
        {
            if (buffer == null || buffer.Length == 0)
                return null;
            try
            {
                // .ico files start with 0,0,1,0; anything else is a picture.
                if (buffer.Length > 4 && buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 1 && buffer[3] == 0)
                    return new Icon(new MemoryStream(buffer));
                using (var bmp = new Bitmap(new MemoryStream(buffer)))
                    return Icon.FromHandle(bmp.GetHicon());
            }
            catch (Exception)
            {
                // not a picture this platform can read: keep the default icon
                return null;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_closeOnEscape && e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HideContextMenu();
                Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
