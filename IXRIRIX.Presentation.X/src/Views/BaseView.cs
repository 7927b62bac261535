/*
 * Base web-window view that adds view state, a title, fragment and lifecycle events, and page
 * translation. Translate asks the loaded page for its translation table, translates each entry
 * through the shared translator, and hands the result back to the page. Closing the window raises
 * Gone after the base close handling.
 */
namespace IXRIRIX.Presentation.X.Views;

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Common.Extensions;
using Common.Localization;
using Common.Presentation;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using Newtonsoft.Json;

public abstract class BaseView : WebWindow, IView
{
  private StateObject _state;
  private static readonly Regex TranslatableRegex = new("\\[T\\](?<value>.*?)\\[\\/T\\]", RegexOptions.Compiled);

  public BaseView(NativeWindowConfiguration cfg = null, string resFolder = null) : base(cfg, resFolder)
  {
  }

  public BaseView(INativeWebWindow nativeWebWindow, string resFolder = null) : base(nativeWebWindow, resFolder)
  {
  }

  public StateObject State
  {
    get => _state;
    // The value is stored before StateChanged fires, so handlers read the new state. It fires on
    // every assignment, even when the same object is set again.
    set
    {
      _state = value;
      StateChanged.Raise(this);
    }
  }

  public event EventHandler StateChanged;

  public string Title
  {
    get => NativeWebWindow.Title;
    set => NativeWebWindow.Title = value;
  }

  public virtual bool IsRoot => false;

  public virtual IEnumerable<IFragment> Fragments => [];

  public event EventHandler<FragmentEventArgs> FragmentAdded;

  public event EventHandler<FragmentEventArgs> FragmentRemoved;

  public event EventHandler Gone;

  public event EventHandler Disposed;

  protected void Translate(Func<string, string> paramsCallback = null)
  {
    // The script yields an empty string when the page defines no translate function, so pages
    // without one are skipped.
    var js = EvaluateJavaScript("typeof translate === \"function\"?JSON.stringify(translate()):\"\"");
    if (js.IsNullOrEmpty())
    {
      return;
    }

    var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(js);
    // The keys are copied first so that the dictionary can be updated inside the loop. Each value
    // is replaced, and the original key is kept.
    foreach (var key in dict.Keys.ToArray())
    {
      var paramz = new List<object>();
      // Each placeholder the callback receives must be "index:text", or a FormatException is
      // thrown. For example, "0:Alice" adds "Alice" (or the paramsCallback result, when that is
      // not null) as a parameter and becomes "<0>" in the text to translate.
      var replaced = key.FormatWithCallback(s =>
      {
        var sArr = s.Split(':');
        if (sArr.Length != 2)
        {
          throw new FormatException(s);
        }

        var index = int.Parse(sArr[0]);
        var cleaned = paramsCallback?.Invoke(sArr[1]);
        paramz.Add(cleaned ?? sArr[1]);
        return "<{0}>".FormatWith(index);
      });
      var translated = replaced;
      Translator.Default.Translate(ref translated, noCache: false, paramz.ToArray());
      dict[key] = translated;
    }

    this.Invoke("translate", dict); // call back into webpage's translate complete function
  }

  protected override void OnClosed()
  {
    base.OnClosed();
    // Gone is raised only after the base close handling has finished.
    Gone.Raise(this);
  }

  #region IVisualState Members

  public void SaveVisualState(Dictionary<string, string> dict)
  {
  }

  public void LoadVisualState(Dictionary<string, string> dict)
  {
  }

  public event EventHandler VisualStateChanged;

  #endregion

  public virtual void Attached()
  {
  }

  public virtual void Detached()
  {
  }
}
