/*
 * Ties a translation component to the form. The form owns the component from construction. The
 * component translates on load and on each RaiseTranslate call, and is detached when the form
 * closes.
 */
using System.Windows.Forms;
using IXRIRIX.Common.Windows.Components;

// ReSharper disable once CheckNamespace
namespace IXRIRIX.Presentation.Windows.Views
{
  public partial class TranslatableFormView : FormView
  {

    public TranslatableFormView()
    {
      InitializeComponent();

      translatableFormComponent1.Owner = this;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    public void RaiseTranslate()
    {
      translatableFormComponent1.Translate();
    }

    protected override void OnLoad(System.EventArgs e)
    {
      base.OnLoad(e);

      translatableFormComponent1.Translate();
    }

    protected override void OnClosed(System.EventArgs e)
    {
      base.OnClosed(e);

      translatableFormComponent1.Owner = null;
    }
  }
}
