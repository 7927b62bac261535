/*
 * Gives web-hosted windows typed access to page fields. Every get or set becomes a call to the
 * page's ws.sendFromCSharp function, with the field name first and an action object after it. The
 * string reply is then converted to the requested type.
 */
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using System.Collections.Generic;

namespace IXRIRIX.Presentation.X.Views.New
{
  public abstract class BaseNewWindow : BaseView
  {
    public BaseNewWindow(NativeWindowConfiguration cfg) : base(cfg, null)
    {
    }

    public T GetFieldValueAs<T>(string field) => GetFieldPropertyAs<T>(field, "value");

    public void SetFieldValue(string field, object value) => SetFieldProperty(field, "value", value);

    public T GetFieldPropertyAs<T>(string field, string property)
      => SendFromCSharpAs<T>(field, new { action = "get", property });

    public void SetFieldProperty(string field, string property, object value)
      => SendFromCSharp(field, new { action = "set", property, value });

    public T SendFromCSharpAs<T>(string name, params object[] paramz)
    {
      string ret = SendFromCSharp(name, paramz);
      // An integer reply maps to bool as nonzero, so "0" gives false and "2" gives true. Other
      // text falls to Convert.ChangeType, which throws when it cannot be read as T.
      if(typeof(T) == typeof(bool) && int.TryParse(ret, out int num))
        return (T)(object)(num != 0);
      return (T)System.Convert.ChangeType(ret, typeof(T));
    }

    public string SendFromCSharp(string name, params object[] paramz)
    {
      List<object> data = new List<object>(paramz.Length + 1);
      data.Add(name);
      data.AddRange(paramz);
      return this.Invoke("ws.sendFromCSharp", data.ToArray());
    }

    [Callback("form_resize")]
    protected virtual void OnFormResize(EventData e)
    {
    }
  }
}
