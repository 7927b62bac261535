namespace IXRIRIX.Presentation.Windows.Views
{
	partial class ContactFormView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private IXRIRIX.Common.Windows.Components.CloseOnEscComponent closeOnEscComponent1;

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
			this.contactFullPreviewControlFragment1 = new IXRIRIX.Presentation.Windows.Fragments.ContactFullPreviewControlFragment();
			this.closeOnEscComponent1 = new IXRIRIX.Common.Windows.Components.CloseOnEscComponent(this.components);
			this.SuspendLayout();
			// 
			// closeOnEscComponent1
			// 
			this.closeOnEscComponent1.Owner = this;
			// 
			// contactFullPreviewControlFragment1
			// 
			this.contactFullPreviewControlFragment1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contactFullPreviewControlFragment1.Location = new System.Drawing.Point(0, 0);
			this.contactFullPreviewControlFragment1.Name = "contactFullPreviewControlFragment1";
			this.contactFullPreviewControlFragment1.Size = new System.Drawing.Size(335, 479);
			this.contactFullPreviewControlFragment1.TabIndex = 0;
			this.contactFullPreviewControlFragment1.ContactChanged += new System.EventHandler(this.contactFullPreviewControlFragment1_ContactChanged);
			// 
			// ContactFormView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(335, 479);
			this.Controls.Add(this.contactFullPreviewControlFragment1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "ContactFormView";
			this.ResumeLayout(false);

		}

		#endregion

		private Fragments.ContactFullPreviewControlFragment contactFullPreviewControlFragment1;
	}
}
