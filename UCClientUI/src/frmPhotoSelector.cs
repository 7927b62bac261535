/*
 * Lets the user load a picture from a file, the clipboard or a webcam capture, zoom and drag it
 * under a fixed 96-pixel selector square, and save that square as the user's photo. The zoom
 * percent (sbScale, cached in ScrollLevel) and the drag offset (x, y) together set where the image
 * is drawn, and CreateThumb reverses that mapping to crop the matching source pixels. Every
 * repaint of the panel redraws the image and rebuilds the 48, 32 and 16 pixel previews. Saving
 * crops a 96x96 bitmap, uploads it through the session and writes the returned file name to the
 * current user's Photo field.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using UCClient;

namespace UCClientUI
{
    public partial class frmPhotoSelector : BaseForm
    {
        /// <summary>
        /// Source picture for all drawing and cropping; null means nothing is loaded, and painting
        /// then shows only the selector frame.
        /// </summary>
        private Image OriginalImage = null;
        private bool bMoving = false;
        /// <summary>
        /// Panel coordinates of the image's top-left corner; dragging changes them and loading an
        /// image or Reset sets them back to 0.
        /// </summary>
        private int x = 0;
        private int y = 0;
        /// <summary>
        /// Zoom percent read from sbScale on each paint; CreateThumb and MouseMove reuse the value
        /// from the last paint.
        /// </summary>
        private int ScrollLevel = 100;
        private int SelectorBoxSize = 96;

        public frmPhotoSelector()
        {
            InitializeComponent();

            this.DoubleBuffered = true;
            // Panel.DoubleBuffered is protected, so it is set through reflection to cut flicker
            // while the panel repaints during a drag.
            typeof(Panel).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.SetProperty
                | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null,
                panelPhotoViewer, new object[] { true });
        }

        /// <summary>
        /// Fits the image's longer side into the panel less 20 pixels. For a 1000x500 image in the
        /// 256-wide panel, (236 / 1000) * 100 = 23.6 percent; any result above the bar's Maximum of
        /// 200 is capped at 200.
        /// </summary>
        private void SetZoomLevel()
        {
            if (OriginalImage != null)
            {
                double ZoomLevel = 50;
                int Offset = 20;

                if (OriginalImage.Width > OriginalImage.Height)
                {
                    ZoomLevel = (((panelPhotoViewer.Width - Offset) / (double)OriginalImage.Width) * 100);
                }
                else
                {
                    ZoomLevel = (((panelPhotoViewer.Height - Offset) / (double)OriginalImage.Height) * 100);
                }

                if (ZoomLevel <= sbScale.Maximum)
                {
                    sbScale.Value = Common.ConvertToInt32(ZoomLevel);
                }
                else
                {
                    sbScale.Value = sbScale.Maximum;
                }
            }
        }

        private void panelPhotoViewer_Paint(object sender, PaintEventArgs e)
        {
            if (OriginalImage != null)
            {      
                ScrollLevel = sbScale.Value;

                // A zero zoom would draw a zero-size image and make CreateThumb divide by zero, so
                // it is raised to 1.
                if (ScrollLevel == 0)
                    ScrollLevel = 1;

                int SizeH = (OriginalImage.Height * ScrollLevel) / 100;
                int SizeW = (OriginalImage.Width * ScrollLevel) / 100;
                
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                e.Graphics.DrawImage(OriginalImage, x, y, SizeW, SizeH);

                // Previews are rebuilt on every paint, so they follow each scroll and drag step.
                DisplayPreviews();
            }

            // The selector square is centred on the panel width: (256 - 96) / 2 = 80, and that
            // value is used for both axes. The two frames sit just outside the 96-pixel area that
            // CreateThumb crops.
            int CenterPosition = (panelPhotoViewer.Width - SelectorBoxSize) / 2;
            Rectangle Rectangle = new Rectangle(CenterPosition - 1, CenterPosition - 1, SelectorBoxSize + 1, SelectorBoxSize + 1);
            Rectangle Rectangle2 = new Rectangle(CenterPosition - 2, CenterPosition - 2, SelectorBoxSize + 3, SelectorBoxSize + 3);

            e.Graphics.DrawRectangle(new Pen(Brushes.Black, 1), Rectangle);
            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(191, Color.White), 1), Rectangle2);
        }

        private void DisplayPreviews()
        {
            if (OriginalImage != null)
            {
                Bitmap img48 = new Bitmap(48, 48);
                Bitmap img32 = new Bitmap(32, 32);
                Bitmap img16 = new Bitmap(16, 16);

                CreateThumb(img48, 48);
                CreateThumb(img32, 32);
                CreateThumb(img16, 16);

                // The old preview images are disposed only after the new ones are assigned, so a
                // PictureBox never shows a disposed image.
                Image old48 = pbPreview48.Image;
                Image old32 = pbPreview32.Image;
                Image old16 = pbPreview16.Image;

                pbPreview48.Image = img48;
                pbPreview32.Image = img32;
                pbPreview16.Image = img16;

                if (old48 != null) old48.Dispose();
                if (old32 != null) old32.Dispose();
                if (old16 != null) old16.Dispose();
            }
        }

        private void CreateThumb(Bitmap thumbImg, int Size)
        {
            using (Graphics g = Graphics.FromImage(thumbImg))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;

                Rectangle rect = new Rectangle(0, 0, Size, Size);
                
       
                if (ScrollLevel == 0)
                    ScrollLevel = 1;

                int CenterPosition = (panelPhotoViewer.Width - SelectorBoxSize) / 2;

                // Converts the selector square from panel to image pixels. At 50 percent zoom with
                // x = 0, NewX = 80 * 100 / 50 = 160 and the crop is 192 source pixels wide, scaled
                // down to Size.
                int NewX = ((CenterPosition - x)* 100) / ScrollLevel;
                int NewY = ((CenterPosition - y) * 100) / ScrollLevel;
                int NewWidth = (SelectorBoxSize * 100) / ScrollLevel;
                int NewHeight = (SelectorBoxSize * 100) / ScrollLevel;
      
                Rectangle SelectRec = new Rectangle(NewX, NewY, NewWidth, NewHeight);

                // White fill shows wherever the crop reaches past the image's edges.
                g.FillRectangle(Brushes.White, rect);
                g.DrawImage(OriginalImage, rect, SelectRec, GraphicsUnit.Pixel);
            }
        }

        private void btnLoadFromFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                OriginalImage = Image.FromFile(openFileDialog1.FileName);
                ChangeImage();
            }
        }

        private void ChangeImage()
        {
            // A new image starts at the panel's top-left corner before the zoom is fitted to it.
            x = 0; 
            y = 0;

            SetZoomLevel();

            panelPhotoViewer.Invalidate();
        }

        private void sbScale_Scroll(object sender, ScrollEventArgs e)
        {
            panelPhotoViewer.Invalidate();
        }

        private void panelPhotoViewer_MouseDown(object sender, MouseEventArgs e)
        {
            bMoving = true;
        }

        private void panelPhotoViewer_MouseUp(object sender, MouseEventArgs e)
        {
            bMoving = false;
        }

        /// <summary>
        /// Updated on every mouse move, even when no button is held, so the first drag step is
        /// measured from the last hover point and the image does not jump.
        /// </summary>
        private System.Drawing.Point previousLocation;

        private void panelPhotoViewer_MouseMove(object sender, MouseEventArgs e)
        {
            int DX = e.X - previousLocation.X;
            int DY = e.Y - previousLocation.Y;

            previousLocation = e.Location;

            if (bMoving && OriginalImage != null)
            {
                // A move is applied only if the image's far edge stays right of 20 and its near
                // edge stays left of 220, so part of the image always remains in the panel. The
                // vertical check below works the same way.
                if ((x + DX + (OriginalImage.Width * ScrollLevel) / 100) > 20 && (x + DX) < 220)
                    x = x + DX;

                if ((y + DY + (OriginalImage.Height * ScrollLevel) / 100) > 20 && (y + DY) < 220)
                    y = y + DY;

                panelPhotoViewer.Invalidate();
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            OriginalImage = null;
            pbPreview48.Image = null;
            pbPreview32.Image = null;
            pbPreview16.Image = null;

            // Puts the zoom back to its designer default of 100 percent; the repaint then draws
            // only the empty selector frame.
            sbScale.Value = 100;
            x = 0; y = 0;

            panelPhotoViewer.Invalidate();
        }

        private void btnLoadFromClipboard_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsImage())
            {
                OriginalImage = Clipboard.GetImage();
                ChangeImage();
            }
           
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (OriginalImage != null)
            {
                Bitmap img96 = new Bitmap(96, 96);
                CreateThumb(img96, 96);

                // The crop is written to a randomly named file in the temp folder so that it can
                // be uploaded as a file.
                string LocalFile = Path.GetTempPath() + Path.GetRandomFileName();
                img96.Save(LocalFile);

                dbResult Result = UCClientUi.gSession.UploadFile(LocalFile, true);

                if (Result.Success)
                {
                    UCClient.dbValues Packet = new UCClient.dbValues();
                    // The name returned by the upload is written to the Photo field of the USER
                    // row whose Id matches the signed-in user.
                    Packet.set_Value("Photo", null, Result.get_Value("Filename", null));

                    UCClientUi.gSession.dbSet("USER", new UCClient.dbFilter("Id", UCClientUi.gSession.User.Id), Packet);
                }

                // The temp file is deleted whether or not the upload succeeded.
                File.Delete(LocalFile);
            }

            // The form closes even when no image was loaded, and then nothing is uploaded.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnCaptureWebcam_Click(object sender, EventArgs e)
        {
            frmCaptureWebcam form = new frmCaptureWebcam();
            form.ShowDialog();

            // Only a capture confirmed with OK replaces the current image.
            if (form.DialogResult == DialogResult.OK)
            {
                OriginalImage = form.CapturedBitmap;
                ChangeImage();
            }
        }

        private void frmPhotoSelector_Load(object sender, EventArgs e)
        {
            // The form icon changes only when the branding lookup returns an image.
            Bitmap branding = (Bitmap)libBranding.GetBrandingImage("Form_Camera");
            if (branding != null)
            {
                FormIcon = branding;
            }
        }
    }
}
