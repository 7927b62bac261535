/*
 * Gives fragments empty attach and detach hooks that subclasses may override.
 */
namespace IXRIRIX.Presentation.X.Views;

using Common.Presentation;

public abstract class BaseFragment : IFragment
{
  public virtual void Attached()
  {
  }

  public virtual void Detached()
  {
  }
}
