namespace UCClientUI
{
    partial class frmPhotoSelector
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lbl16;
        private System.Windows.Forms.Label lbl32;
        private System.Windows.Forms.Label lbl48;
        private System.Windows.Forms.PictureBox pbPreview16;
        private System.Windows.Forms.PictureBox pbPreview32;
        private System.Windows.Forms.PictureBox pbPreview48;
        private System.Windows.Forms.Panel panelPhotoViewer;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnLoadFromClipboard;
        private System.Windows.Forms.Button btnLoadFromFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.HScrollBar sbScale;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCaptureWebcam;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLoadFromFile = new System.Windows.Forms.Button();
            this.btnLoadFromClipboard = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.panelPhotoViewer = new System.Windows.Forms.Panel();
            this.pbPreview48 = new System.Windows.Forms.PictureBox();
            this.pbPreview32 = new System.Windows.Forms.PictureBox();
            this.pbPreview16 = new System.Windows.Forms.PictureBox();
            this.lbl48 = new System.Windows.Forms.Label();
            this.lbl32 = new System.Windows.Forms.Label();
            this.lbl16 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.sbScale = new System.Windows.Forms.HScrollBar();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCaptureWebcam = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview16)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLoadFromFile
            // 
            this.btnLoadFromFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoadFromFile.Location = new System.Drawing.Point(35, 31);
            this.btnLoadFromFile.Name = "btnLoadFromFile";
            this.btnLoadFromFile.Size = new System.Drawing.Size(138, 29);
            this.btnLoadFromFile.TabIndex = 9;
            this.btnLoadFromFile.Text = "Load from file...";
            this.btnLoadFromFile.UseVisualStyleBackColor = true;
            this.btnLoadFromFile.Click += new System.EventHandler(this.btnLoadFromFile_Click);
            // 
            // btnLoadFromClipboard
            // 
            this.btnLoadFromClipboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoadFromClipboard.Location = new System.Drawing.Point(180, 31);
            this.btnLoadFromClipboard.Name = "btnLoadFromClipboard";
            this.btnLoadFromClipboard.Size = new System.Drawing.Size(166, 29);
            this.btnLoadFromClipboard.TabIndex = 10;
            this.btnLoadFromClipboard.Text = "Load from clipboard";
            this.btnLoadFromClipboard.UseVisualStyleBackColor = true;
            this.btnLoadFromClipboard.Click += new System.EventHandler(this.btnLoadFromClipboard_Click);
            // 
            // btnReset
            // 
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Location = new System.Drawing.Point(359, 31);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(87, 29);
            this.btnReset.TabIndex = 11;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // panelPhotoViewer
            // 
            this.panelPhotoViewer.BackColor = System.Drawing.Color.White;
            this.panelPhotoViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPhotoViewer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelPhotoViewer.Location = new System.Drawing.Point(35, 117);
            this.panelPhotoViewer.Name = "panelPhotoViewer";
            this.panelPhotoViewer.Size = new System.Drawing.Size(256, 254);
            this.panelPhotoViewer.TabIndex = 12;
            this.panelPhotoViewer.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPhotoViewer_Paint);
            this.panelPhotoViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelPhotoViewer_MouseDown);
            this.panelPhotoViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelPhotoViewer_MouseMove);
            this.panelPhotoViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelPhotoViewer_MouseUp);
            // 
            // pbPreview48
            // 
            this.pbPreview48.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview48.Location = new System.Drawing.Point(376, 129);
            this.pbPreview48.Name = "pbPreview48";
            this.pbPreview48.Size = new System.Drawing.Size(48, 48);
            this.pbPreview48.TabIndex = 13;
            this.pbPreview48.TabStop = false;
            // 
            // pbPreview32
            // 
            this.pbPreview32.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview32.Location = new System.Drawing.Point(376, 202);
            this.pbPreview32.Name = "pbPreview32";
            this.pbPreview32.Size = new System.Drawing.Size(32, 32);
            this.pbPreview32.TabIndex = 14;
            this.pbPreview32.TabStop = false;
            // 
            // pbPreview16
            // 
            this.pbPreview16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview16.Location = new System.Drawing.Point(376, 262);
            this.pbPreview16.Name = "pbPreview16";
            this.pbPreview16.Size = new System.Drawing.Size(16, 16);
            this.pbPreview16.TabIndex = 15;
            this.pbPreview16.TabStop = false;
            // 
            // lbl48
            // 
            this.lbl48.AutoSize = true;
            this.lbl48.Location = new System.Drawing.Point(324, 148);
            this.lbl48.Name = "lbl48";
            this.lbl48.Size = new System.Drawing.Size(36, 15);
            this.lbl48.TabIndex = 16;
            this.lbl48.Text = "48x48";
            // 
            // lbl32
            // 
            this.lbl32.AutoSize = true;
            this.lbl32.Location = new System.Drawing.Point(327, 211);
            this.lbl32.Name = "lbl32";
            this.lbl32.Size = new System.Drawing.Size(36, 15);
            this.lbl32.TabIndex = 17;
            this.lbl32.Text = "32x32";
            // 
            // lbl16
            // 
            this.lbl16.AutoSize = true;
            this.lbl16.Location = new System.Drawing.Point(327, 263);
            this.lbl16.Name = "lbl16";
            this.lbl16.Size = new System.Drawing.Size(36, 15);
            this.lbl16.TabIndex = 18;
            this.lbl16.Text = "16x16";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "";
            // 
            // sbScale
            // 
            this.sbScale.Location = new System.Drawing.Point(35, 374);
            this.sbScale.Maximum = 200;
            this.sbScale.Name = "sbScale";
            this.sbScale.Size = new System.Drawing.Size(257, 17);
            this.sbScale.TabIndex = 19;
            this.sbScale.Value = 100;
            this.sbScale.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sbScale_Scroll);
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(309, 426);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(138, 29);
            this.btnSave.TabIndex = 20;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(160, 426);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(138, 29);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnCaptureWebcam
            // 
            this.btnCaptureWebcam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCaptureWebcam.Location = new System.Drawing.Point(35, 74);
            this.btnCaptureWebcam.Name = "btnCaptureWebcam";
            this.btnCaptureWebcam.Size = new System.Drawing.Size(175, 29);
            this.btnCaptureWebcam.TabIndex = 22;
            this.btnCaptureWebcam.Text = "Capture from Webcam";
            this.btnCaptureWebcam.UseVisualStyleBackColor = true;
            this.btnCaptureWebcam.Click += new System.EventHandler(this.btnCaptureWebcam_Click);
            // 
            // frmPhotoSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 516);
            this.Controls.Add(this.btnCaptureWebcam);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.sbScale);
            this.Controls.Add(this.lbl16);
            this.Controls.Add(this.lbl32);
            this.Controls.Add(this.lbl48);
            this.Controls.Add(this.pbPreview16);
            this.Controls.Add(this.pbPreview32);
            this.Controls.Add(this.pbPreview48);
            this.Controls.Add(this.panelPhotoViewer);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnLoadFromClipboard);
            this.Controls.Add(this.btnLoadFromFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmPhotoSelector";
            this.Text = "Photo selector";
            this.Load += new System.EventHandler(this.frmPhotoSelector_Load);
            this.Controls.SetChildIndex(this.btnLoadFromFile, 0);
            this.Controls.SetChildIndex(this.btnLoadFromClipboard, 0);
            this.Controls.SetChildIndex(this.btnReset, 0);
            this.Controls.SetChildIndex(this.panelPhotoViewer, 0);
            this.Controls.SetChildIndex(this.pbPreview48, 0);
            this.Controls.SetChildIndex(this.pbPreview32, 0);
            this.Controls.SetChildIndex(this.pbPreview16, 0);
            this.Controls.SetChildIndex(this.lbl48, 0);
            this.Controls.SetChildIndex(this.lbl32, 0);
            this.Controls.SetChildIndex(this.lbl16, 0);
            this.Controls.SetChildIndex(this.sbScale, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnCaptureWebcam, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview16)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
