using System;
using System.ComponentModel;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Presentation.Fragments;

using IXRIRIX.Presentation.Windows.Fragments;

namespace IXRIRIX.Presentation.Windows.Views
{
  partial class TrayFormView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    private NotifyIconOrFormFragment notifyIconOrForm;
    private IXRIRIX.Presentation.Windows.Fragments.TrayMenuControlFragment trayMenuControlFull1;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.notifyIconOrForm = new global::IXRIRIX.Presentation.Windows.Fragments.NotifyIconOrFormFragment(this.components);
            this.trayMenuControlFull1 = new global::IXRIRIX.Presentation.Windows.Fragments.TrayMenuControlFragment();
            this.closeOnEscComponent1 = new global::IXRIRIX.Common.Windows.Components.CloseOnEscComponent(this.components);
        this.SuspendLayout();
        // 
        // notifyIconOrForm
        // 
            this.notifyIconOrForm.ShowAsForm = false;
        this.notifyIconOrForm.TrayIcon = null;
        this.notifyIconOrForm.TrayText = null;
            this.notifyIconOrForm.IconClicked += new System.EventHandler(this.notifyIconOrForm_IconClicked);
            this.notifyIconOrForm.IconMouseMove += new System.EventHandler(this.notifyIconOrForm_IconMouseMove);
        // 
        // trayMenuControlFull1
        // 
        this.trayMenuControlFull1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
        this.trayMenuControlFull1.Location = new System.Drawing.Point(0, 0);
        this.trayMenuControlFull1.Margin = new System.Windows.Forms.Padding(0);
        this.trayMenuControlFull1.Name = "trayMenuControlFull1";
        this.trayMenuControlFull1.Padding = new System.Windows.Forms.Padding(1);
        this.trayMenuControlFull1.SearchQuery = "";
        this.trayMenuControlFull1.SearchText = null;
        this.trayMenuControlFull1.Size = new System.Drawing.Size(400, 512);
        this.trayMenuControlFull1.TabIndex = 4;
        this.trayMenuControlFull1.ActionPerformed += new System.EventHandler(this.trayMenuControlFull1_ActionPerformed);
        this.trayMenuControlFull1.Load += new System.EventHandler(this.trayMenuControlFull1_Load);
        // 
        // closeOnEscComponent1
        // 
        this.closeOnEscComponent1.EscapePressed += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.closeOnEscComponent1_EscapePressed);
        this.closeOnEscComponent1.Hide = true;
        this.closeOnEscComponent1.Owner = this;
        // 
        // TrayFormView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(461, 512);
        this.Controls.Add(this.trayMenuControlFull1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.KeyPreview = true;
        this.Name = "TrayFormView";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "MainForm";
        this.Activated += new System.EventHandler(this.MainFormView_Activated);
        this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.Shown += new System.EventHandler(this.MainForm_Shown);
        this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainFormView_KeyUp);
        this.Leave += new System.EventHandler(this.MainFormView_Leave);
        this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MainFormView_MouseClick);
        this.MouseLeave += new System.EventHandler(this.MainFormView_MouseLeave);
        this.ResumeLayout(false);

    }

      #endregion

      private CloseOnEscComponent closeOnEscComponent1;

  }
}
