// Stand-in for the webcam capture dialog: no camera can be reached here, so the dialog says so and
// can only be cancelled; CapturedBitmap stays null unless a frame was captured.
using System.Drawing;
using System.Windows.Forms;

namespace UCClientUI
{
    public class frmCaptureWebcam : BaseForm
    {
        private readonly PictureBox pbFrame = new PictureBox { Location = new Point(12, 12), Size = new Size(320, 240), BorderStyle = BorderStyle.FixedSingle };
        private readonly Label lblNoCamera = new Label { Location = new Point(12, 260), Size = new Size(320, 20), Text = "No camera found." };
        private readonly Button btnCapture = new Button { Location = new Point(176, 290), Size = new Size(75, 25), Text = "Capture", Enabled = false };
        private readonly Button btnCancel = new Button { Location = new Point(257, 290), Size = new Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };

        public frmCaptureWebcam()
        {
            Text = "Capture";
            ClientSize = new Size(344, 327);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { pbFrame, lblNoCamera, btnCapture, btnCancel });
            btnCapture.Click += (s, e) =>
            {
                CapturedBitmap = pbFrame.Image as Bitmap;
                DialogResult = DialogResult.OK;
            };
        }

        public Bitmap CapturedBitmap { get; private set; }
    }
}
