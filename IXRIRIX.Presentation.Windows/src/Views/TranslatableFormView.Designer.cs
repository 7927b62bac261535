using System.Windows.Forms;
using IXRIRIX.Common.Windows.Components;

namespace IXRIRIX.Presentation.Windows.Views
{
  partial class TranslatableFormView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private global::IXRIRIX.Common.Windows.Components.TranslatableFormComponent translatableFormComponent1;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.translatableFormComponent1 = new global::IXRIRIX.Common.Windows.Components.TranslatableFormComponent(this.components);
        this.SuspendLayout();
        // 
        // TranslatableFormView
        // 
        this.ClientSize = new System.Drawing.Size(284, 261);
        this.Name = "TranslatableFormView";
        this.ResumeLayout(false);

    }

    #endregion
  }
}
