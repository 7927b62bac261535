using System;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Windows;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Controls;

namespace IXRIRIX.Presentation.Windows.Views
{
	partial class FirstTimeWizardView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
			this.tablessControl1 = new IXRIRIX.Common.Windows.Controls.TablessControl();
			this.devTabPage = new System.Windows.Forms.TabPage();
			this.deviceSelectorWizardCfgControlFragment1 = new IXRIRIX.Presentation.Windows.Fragments.Configuration.DeviceSelectorWizardCfgControlFragment();
			this.audioTabPage = new System.Windows.Forms.TabPage();
			this.audioDevicesWizardCfgControlFragment1 = new IXRIRIX.Presentation.Windows.Fragments.Configuration.AudioDevicesWizardCfgControlFragment();
			this.prevButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.nonTranslableControlsComponent1 = new NonTranslableControlsComponent(this.components);
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			panel1 = new System.Windows.Forms.Panel();
			tableLayoutPanel1.SuspendLayout();
			this.tablessControl1.SuspendLayout();
			this.devTabPage.SuspendLayout();
			this.audioTabPage.SuspendLayout();
			panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(this.tablessControl1, 0, 0);
			tableLayoutPanel1.Controls.Add(panel1, 0, 1);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.Size = new System.Drawing.Size(658, 483);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// tablessControl1
			// 
			this.tablessControl1.Controls.Add(this.devTabPage);
			this.tablessControl1.Controls.Add(this.audioTabPage);
			this.tablessControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tablessControl1.Location = new System.Drawing.Point(4, 5);
			this.tablessControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.tablessControl1.Name = "tablessControl1";
			this.tablessControl1.SelectedIndex = 0;
			this.tablessControl1.Size = new System.Drawing.Size(650, 419);
			this.tablessControl1.TabIndex = 0;
			// 
			// devTabPage
			// 
			this.devTabPage.Controls.Add(this.deviceSelectorWizardCfgControlFragment1);
			this.devTabPage.Location = new System.Drawing.Point(4, 29);
			this.devTabPage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.devTabPage.Name = "devTabPage";
			this.devTabPage.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.devTabPage.Size = new System.Drawing.Size(642, 386);
			this.devTabPage.TabIndex = 1;
			this.devTabPage.Text = "devices";
			this.devTabPage.UseVisualStyleBackColor = true;
			// 
			// deviceSelectorWizardCfgControlFragment1
			// 
			this.deviceSelectorWizardCfgControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.deviceSelectorWizardCfgControlFragment1.Location = new System.Drawing.Point(4, 5);
			this.deviceSelectorWizardCfgControlFragment1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
			this.deviceSelectorWizardCfgControlFragment1.Name = "deviceSelectorWizardCfgControlFragment1";
			this.deviceSelectorWizardCfgControlFragment1.Size = new System.Drawing.Size(634, 376);
			this.deviceSelectorWizardCfgControlFragment1.TabIndex = 0;
			// 
			// audioTabPage
			// 
			this.audioTabPage.Controls.Add(this.audioDevicesWizardCfgControlFragment1);
			this.audioTabPage.Location = new System.Drawing.Point(4, 29);
			this.audioTabPage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.audioTabPage.Name = "audioTabPage";
			this.audioTabPage.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.audioTabPage.Size = new System.Drawing.Size(642, 386);
			this.audioTabPage.TabIndex = 2;
			this.audioTabPage.Text = "audio";
			this.audioTabPage.UseVisualStyleBackColor = true;
			// 
			// audioDevicesWizardCfgControlFragment1
			// 
			this.audioDevicesWizardCfgControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.audioDevicesWizardCfgControlFragment1.Location = new System.Drawing.Point(4, 5);
			this.audioDevicesWizardCfgControlFragment1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
			this.audioDevicesWizardCfgControlFragment1.Name = "audioDevicesWizardCfgControlFragment1";
			this.audioDevicesWizardCfgControlFragment1.SelectedNetworkInterface = null;
			this.audioDevicesWizardCfgControlFragment1.Size = new System.Drawing.Size(634, 376);
			this.audioDevicesWizardCfgControlFragment1.TabIndex = 0;
			// 
			// panel1
			// 
			panel1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			panel1.Controls.Add(this.prevButton);
			panel1.Controls.Add(this.nextButton);
			panel1.Location = new System.Drawing.Point(0, 429);
			panel1.Margin = new System.Windows.Forms.Padding(0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(658, 54);
			panel1.TabIndex = 1;
			// 
			// prevButton
			// 
			this.prevButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.prevButton.Location = new System.Drawing.Point(412, 9);
			this.prevButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.prevButton.Name = "prevButton";
			this.prevButton.Size = new System.Drawing.Size(112, 35);
			this.prevButton.TabIndex = 0;
			this.prevButton.Text = "Back";
			this.prevButton.UseVisualStyleBackColor = true;
			this.prevButton.Click += new System.EventHandler(this.prevButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(534, 9);
			this.nextButton.Margin = new System.Windows.Forms.Padding(4, 5, 20, 5);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(112, 35);
			this.nextButton.TabIndex = 0;
			this.nextButton.Text = "Next";
            this.nonTranslableControlsComponent1.SetTranslatable(this.nextButton, TranslatableState.False);
            this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// FirstTimeWizardView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(658, 483);
			this.Controls.Add(tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FirstTimeWizardView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Welcome";
			this.Load += new System.EventHandler(this.FirstTimeWizardView_Load);
			tableLayoutPanel1.ResumeLayout(false);
			this.tablessControl1.ResumeLayout(false);
			this.devTabPage.ResumeLayout(false);
			this.audioTabPage.ResumeLayout(false);
			panel1.ResumeLayout(false);
			this.ResumeLayout(false);
        }

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private TablessControl tablessControl1;
		private System.Windows.Forms.TabPage devTabPage;
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button nextButton;
        private Fragments.Configuration.DeviceSelectorWizardCfgControlFragment deviceSelectorWizardCfgControlFragment1;
        private System.Windows.Forms.Button prevButton;
		private System.Windows.Forms.TabPage audioTabPage;
		private NonTranslableControlsComponent nonTranslableControlsComponent1;
		private Fragments.Configuration.AudioDevicesWizardCfgControlFragment audioDevicesWizardCfgControlFragment1;
	}
}
