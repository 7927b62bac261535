/*
 * Sets up the phone form: the constructor attaches the form's own lifecycle, key and resize
 * handlers, starts the remembered restore state at Maximized, then builds the controls, and
 * delegate types are declared alongside.
 */
using System;

namespace Operator
{
    public partial class frmPhone
    {
        public frmPhone()
        {
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(frmPhone_FormClosed);
            Load += new EventHandler(frmPhone_Load);
            KeyDown += new System.Windows.Forms.KeyEventHandler(frmPhone_KeyDown);
            KeyPress += new System.Windows.Forms.KeyPressEventHandler(frmPhone_KeyPress);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmPhone_FormClosing);
            // These handlers are attached before InitializeComponent, so the size and window-state
            // changes it makes can already reach them.
            SizeChanged += new EventHandler(frmPhone_SizeChanged);
            Resize += new EventHandler(frmPhone_Resize);
            m_LastRestore = System.Windows.Forms.FormWindowState.Maximized;
            InitializeComponent();
        }

        private delegate void Delegate_DoAction(string sAction, UCClient.dbPacket xValues);
        public delegate void Delegate_SearchTextChanged();
        private delegate void Delegate_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e);
    }
}
