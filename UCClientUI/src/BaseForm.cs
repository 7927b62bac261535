using System.Drawing;
using System.Windows.Forms;

namespace UCClientUI
{
    /// <summary>The base of the library's dialogs: the form icon can be given as a branding image.</summary>
    public class BaseForm : Form
    {
        private Image m_FormIcon;

        public Image FormIcon
        {
            get => m_FormIcon;
            set
            {
                m_FormIcon = value;
                if (value != null)
                    Icon = Icon.FromHandle(new Bitmap(value, 16, 16).GetHicon());
            }
        }
    }

    /// <summary>The coloured caption strip of a BaseForm-styled window.</summary>
    public class BaseFormCaptionLabel : Label
    {
    }
}
