/*
 * Shows a small, always-on-top, borderless window with a 16-pixel coloured dot that reflects a
 * call state. A caller runs Initialize once with a caption and a tray menu. It places the window
 * near the lower right of the primary working area, shows it and subscribes to the shared ring
 * timer. ShowState can be called from any thread; it sets the dot image and tooltip and records
 * the state, which RingTimer_Tick reads to blink the dot. Mouse events on the dot are passed to a
 * tray menu as named actions, and LocationChanged keeps the window inside the working area.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace UCClientUI
{
    [DesignerGenerated()]
    public class frmTray : Form
    {
        private string m_Caption = "";

        private string m_State = "";

        /// <summary>
        /// Set by Initialize, which must run before the dot is double-clicked.
        /// </summary>
        private TrayMenu3 m_Traymenu;

        private IContainer components;

        private Label lblPic;

        internal ToolTip ToolTip1;

        public void Initialize(string _Caption, TrayMenu3 _TrayMenu)
        {
            // The caption is stored before ShowState so its first call already builds the tooltip;
            // the empty state falls to the default grey image.
            m_Caption = _Caption;
            m_Traymenu = _TrayMenu;
            ShowState("");

            // Move the icon to the lower right corner
            Left = Screen.PrimaryScreen.WorkingArea.Width - Width - 8;
            // The position uses the size the form has at this point, before it is forced to 16 by
            // 16.
            Top = Screen.PrimaryScreen.WorkingArea.Height - Height - 8;
            Width = 16;
            Height = 16;

            // Load and show everything but borders or control box, status bar, or
            // taskbar, but get size adjusted for the borders
            Show();
            Width = 16;
            Height = 16;

            // Make sure we are covered when we change User Mode (VT)
            Win32.SetWindowPos(Common.ConvertToInt32(Handle), -1, 0, 0, 0, 0, 19);

            // Watch for ring timer ticks
            UCClientUi.RingTimer.AttachEvent(RingTimer_Tick);
        }

        private void lblPic_DoubleClick(object sender, EventArgs e)
        {
            m_Traymenu.RaiseAction("DoubleClick", new UCClient.dbPacket());
        }

        private void lblPic_MouseClick(object sender, MouseEventArgs e)
        {  
        }

        public delegate void Delegate_ShowState(string sState);

        /// <summary>
        /// Invokes itself to the gui thread
        /// </summary>
        public void ShowState(string sState)
        {
            // Off the GUI thread, the call is queued with BeginInvoke and returns at once, so the
            // image changes later on the form's thread.
            if (InvokeRequired)
            {
                this.BeginInvoke(new Delegate_ShowState(ShowState), sState);

                return;
            }

            // Matching ignores case, but m_State keeps the text as passed, so RingTimer_Tick
            // blinks only for exactly "RINGING" or "HELD".
            switch (Strings.UCase(sState))
            {
                case "HELD":
                    lblPic.Image = libBranding.GetBrandingImage("CircleYellow16");
                    break;
                case "MISSING":
                    lblPic.Image = libBranding.GetBrandingImage("CircleTrans16");
                    break;
                case "OFFHOOK":
                    lblPic.Image = libBranding.GetBrandingImage("CircleRed16");
                    break;
                case "ONHOOK":
                    lblPic.Image = libBranding.GetBrandingImage("CircleGreen16");
                    break;
                case "RINGING":
                    lblPic.Image = libBranding.GetBrandingImage("CircleRed16");
                    break;
                default:
                    lblPic.Image = libBranding.GetBrandingImage("CircleGrey16");
                    break;
            }
            m_State = sState;
            if (Strings.Len(m_Caption) > 0)
            {
                // A caption ending in + gets a space before the colon: "Line+" gives "Line+ : "
                // and "Line" gives "Line: ", followed by the formatted state. An empty caption
                // leaves the tooltip unchanged.
                ToolTip1.SetToolTip(lblPic, m_Caption + (Strings.Right(m_Caption, 1) == "+" ? " " : "") + ": " + UCClientUi.QT(Common.Proper(sState, false), false, "", ""));
            }
        }

        private void lblPic_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button acts: capture is released first, then a message is sent to this
            // form's own handle.
            if (e.Button == MouseButtons.Left)
            {
                Win32.ReleaseCapture();
                Win32.SendMessage(Common.ConvertToInt32(Handle), 161, 2, 0);
            }
        }

        private void RingTimer_Tick(int Quarter)
        {
            // The cases cover quarters 0 to 3. Ringing shows red at 0 and clear at 2 and leaves 1
            // and 3 as they are, while held alternates every quarter, so it blinks twice as fast.
            // Other states are not touched.
            if (m_State == "RINGING")
            {
                switch (Quarter)
                {
                    case 0:
                        lblPic.Image = libBranding.GetBrandingImage("CircleRed16");
                        break;
                    case 2:
                        lblPic.Image = libBranding.GetBrandingImage("CircleTrans16");
                        break;
                }
                m_State = "RINGING";
            }
            else if (m_State == "HELD")
            {
                switch (Quarter)
                {
                    case 0:
                    case 2:
                        lblPic.Image = libBranding.GetBrandingImage("CircleYellow16");
                        break;
                    case 1:
                    case 3:
                        lblPic.Image = libBranding.GetBrandingImage("CircleTrans16");
                        break;
                }
            }
        }

        private void lblPic_Click(object sender, EventArgs e)
        {
        }

        private void lblPic_MouseMove(object sender, MouseEventArgs e)
        {
            // Every mouse move raises MOUSEMOVE with a null packet, through the shared gTrayMenu3
            // rather than m_Traymenu.
            UCClientUi.gTrayMenu3.RaiseAction("MOUSEMOVE", null);
        }

        public frmTray()
        {
            LocationChanged += frmTray_LocationChanged;
            InitializeComponent();            
        }

        private void frmTray_LocationChanged(object sender, EventArgs e)
        {
            // Setting Left or Top here raises LocationChanged again, and that second pass finds
            // the values in range. For example, with a 16-wide form and a working-area right edge
            // of 1920, Right at 1930 moves Left to 1904. Left and Top are clamped to 0, not to the
            // working area's edge.
            if (Left < 0)
            {
                Left = 0;
            }
            if (Top < 0)
            {
                Top = 0;
            }
            if (Right > Screen.PrimaryScreen.WorkingArea.Right)
            {
                Left = Screen.PrimaryScreen.WorkingArea.Right - Width;
            }
            if (Bottom > Screen.PrimaryScreen.WorkingArea.Bottom)
            {
                Top = Screen.PrimaryScreen.WorkingArea.Bottom - Height;
            }
        }

        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// The form, the label and TransparencyKey share one colour, so everything but the dot
        /// image is see-through.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new Container();
            lblPic = new Label();
            ToolTip1 = new ToolTip(components);
            SuspendLayout();
            //
            // lblPic
            //
            lblPic.DoubleClick += lblPic_DoubleClick;
            lblPic.MouseClick += lblPic_MouseClick;
            lblPic.MouseDown += lblPic_MouseDown;
            lblPic.Click += lblPic_Click;
            lblPic.MouseMove += lblPic_MouseMove;
            lblPic.BackColor = Color.FromArgb(204, 204, 187);
            lblPic.Location = new Point(0, 0);
            lblPic.Name = "lblPic";
            lblPic.Size = new Size(16, 16);
            lblPic.TabIndex = 0;
            //
            // frmTray
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(204, 204, 187);
            ClientSize = new Size(14, 14);
            ControlBox = false;
            Controls.Add(lblPic);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTray";
            Opacity = 0.9;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            TransparencyKey = Color.FromArgb(204, 204, 187);
            ResumeLayout(false);
        }
    }
}
