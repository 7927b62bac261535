using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXRIRIX.Presentation.Windows.Views
{
  partial class PresenceFormView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    private TableLayoutPanel tableLayoutPanel1;
    private Controls.PresenceHeaderControl presenceHeaderControl1;
    private IXRIRIX.Common.Windows.Components.ResizableFormComponent resizableFormComponent1;
    private Fragments.PresenceCompoundControlFragment fullPresenceControlFragment1;
    private IXRIRIX.Common.Windows.Components.AppBarComponent appBarComponent1;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.presenceHeaderControl1 = new global::IXRIRIX.Presentation.Windows.Controls.PresenceHeaderControl();
            this.fullPresenceControlFragment1 = new global::IXRIRIX.Presentation.Windows.Fragments.PresenceCompoundControlFragment();
            this.resizableFormComponent1 = new global::IXRIRIX.Common.Windows.Components.ResizableFormComponent(this.components);
            this.appBarComponent1 = new global::IXRIRIX.Common.Windows.Components.AppBarComponent(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.presenceHeaderControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.fullPresenceControlFragment1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(508, 448);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // presenceHeaderControl1
            // 
            this.presenceHeaderControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.presenceHeaderControl1.CanPin = false;
            this.presenceHeaderControl1.Location = new System.Drawing.Point(0, 0);
            this.presenceHeaderControl1.Margin = new System.Windows.Forms.Padding(0);
            this.presenceHeaderControl1.Name = "presenceHeaderControl1";
            this.presenceHeaderControl1.Size = new System.Drawing.Size(508, 20);
            this.presenceHeaderControl1.TabIndex = 3;
            this.presenceHeaderControl1.Pin += new System.EventHandler(this.presenceHeaderControl1_Pin);
            this.presenceHeaderControl1.Close += new System.EventHandler(this.PresenceHeaderControl1_Close);
            this.presenceHeaderControl1.Minimize += new System.EventHandler(this.presenceHeaderControl1_Minimize);
            // 
            // fullPresenceControlFragment1
            // 
            this.fullPresenceControlFragment1.Cursor = System.Windows.Forms.Cursors.Default;
            this.fullPresenceControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fullPresenceControlFragment1.Location = new System.Drawing.Point(0, 20);
            this.fullPresenceControlFragment1.Margin = new System.Windows.Forms.Padding(0);
            this.fullPresenceControlFragment1.Name = "fullPresenceControlFragment1";
            this.fullPresenceControlFragment1.Padding = new System.Windows.Forms.Padding(1);
            this.fullPresenceControlFragment1.Size = new System.Drawing.Size(508, 428);
            this.fullPresenceControlFragment1.TabIndex = 4;
            // 
            // resizableFormComponent1
            // 
            this.resizableFormComponent1.GripSize = 5;
            this.resizableFormComponent1.Owner = this;
            // 
            // appBarComponent1
            // 
            this.appBarComponent1.Owner = this;
            // 
            // PresenceFormView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 450);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PresenceFormView";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Text = "Presence";
            this.Activated += new System.EventHandler(this.PresenceFormView_Activated);
            this.Load += new System.EventHandler(this.PresenceFormView_Load);
            this.ResizeEnd += new System.EventHandler(this.PresenceFormView_ResizeEnd);
            this.Resize += new System.EventHandler(this.PresenceFormView_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

    }

    #endregion
  }
}
