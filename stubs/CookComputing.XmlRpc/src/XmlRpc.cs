// Replaces the CookComputing.XmlRpc package (not served): XmlRpcProxyGen.Create<T>() makes a proxy
// of an interface whose [XmlRpcMethod] methods are sent as XML-RPC methodCalls to its Url.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Xml.Linq;

namespace CookComputing.XmlRpc
{
    /// <summary>An XML-RPC struct: member name to value.</summary>
    public class XmlRpcStruct : Hashtable
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method) => Method = method;

        public string Method { get; }
    }

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class XmlRpcUrlAttribute : Attribute
    {
        public XmlRpcUrlAttribute(string uri) => Uri = uri;

        public string Uri { get; }
    }

    public interface IXmlRpcProxy
    {
        string Url { get; set; }
    }

    /// <summary>A fault the server answered with.</summary>
    public class XmlRpcServerException : Exception
    {
        public XmlRpcServerException(string message, int faultCode = 0) : base(message) => FaultCode = faultCode;

        public int FaultCode { get; }
    }

    public static class XmlRpcProxyGen
    {
        public static T Create<T>() => (T)new Proxy(typeof(T)).GetTransparentProxy();

        private class Proxy : RealProxy
        {
            private string url;

            public Proxy(Type type) : base(type) => url = type.GetCustomAttribute<XmlRpcUrlAttribute>()?.Uri;

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                try
                {
                    if (method.Name == "get_Url")
                        return new ReturnMessage(url, null, 0, call.LogicalCallContext, call);
                    if (method.Name == "set_Url")
                    {
                        url = (string)call.Args[0];
                        return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
                    }
                    var name = method.GetCustomAttribute<XmlRpcMethodAttribute>()?.Method ?? method.Name;
                    var result = Call(name, call.Args, method.ReturnType);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e, call);
                }
            }

            private object Call(string name, object[] args, Type returnType)
            {
                var body = new XDocument(new XElement("methodCall", new XElement("methodName", name),
                    new XElement("params", args.Select(a => new XElement("param", Value(a))))));
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "text/xml";
                var bytes = Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting));
                using (var s = request.GetRequestStream())
                    s.Write(bytes, 0, bytes.Length);
                XDocument answer;
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    answer = XDocument.Parse(reader.ReadToEnd());
                var fault = answer.Root.Element("fault");
                if (fault != null)
                {
                    var f = (XmlRpcStruct)Parse(fault.Element("value"), typeof(XmlRpcStruct));
                    // A fault is raised here as XmlRpcServerException carrying the fault code,
                    // whereas XML-RPC.NET raises XmlRpcFaultException for a fault.
                    throw new XmlRpcServerException(Convert.ToString(f["faultString"]), Convert.ToInt32(f["faultCode"] ?? 0));
                }
                var value = answer.Root.Element("params")?.Element("param")?.Element("value");
                return returnType == typeof(void) || value == null ? null : Parse(value, returnType);
            }

            private static XElement Value(object v)
            {
                XElement inner;
                switch (v)
                {
                    case null: inner = new XElement("nil"); break;
                    case string s: inner = new XElement("string", s); break;
                    case int i: inner = new XElement("int", i); break;
                    case bool b: inner = new XElement("boolean", b ? 1 : 0); break;
                    case double d: inner = new XElement("double", d.ToString(CultureInfo.InvariantCulture)); break;
                    case DateTime t: inner = new XElement("dateTime.iso8601", t.ToString("yyyyMMdd'T'HH:mm:ss")); break;
                    case byte[] b: inner = new XElement("base64", Convert.ToBase64String(b)); break;
                    case IDictionary d:
                        inner = new XElement("struct", d.Keys.Cast<object>().Select(k => new XElement("member", new XElement("name", k), Value(d[k]))));
                        break;
                    case IEnumerable e:
                        inner = new XElement("array", new XElement("data", e.Cast<object>().Select(Value)));
                        break;
                    // In this stub any other object goes out as its string form, whereas
                    // XML-RPC.NET maps the public fields of a .NET struct or class to struct
                    // members.
                    default: inner = new XElement("string", Convert.ToString(v, CultureInfo.InvariantCulture)); break;
                }
                return new XElement("value", inner);
            }

            private static object Parse(XElement value, Type type)
            {
                var e = value.Elements().FirstOrDefault();
                object o;
                switch (e?.Name.LocalName)
                {
                    case null: o = value.Value; break;
                    case "i4":
                    case "int": o = int.Parse(e.Value, CultureInfo.InvariantCulture); break;
                    case "boolean": o = e.Value.Trim() == "1"; break;
                    case "double": o = double.Parse(e.Value, CultureInfo.InvariantCulture); break;
                    case "dateTime.iso8601": o = DateTime.ParseExact(e.Value, "yyyyMMdd'T'HH:mm:ss", CultureInfo.InvariantCulture); break;
                    case "base64": o = Convert.FromBase64String(e.Value); break;
                    case "nil": o = null; break;
                    // Members are always read into an XmlRpcStruct, whatever the method returns,
                    // whereas XML-RPC.NET can fill a .NET struct instead.
                    case "struct":
                        var s = new XmlRpcStruct();
                        foreach (var m in e.Elements("member"))
                            s[m.Element("name").Value] = Parse(m.Element("value"), typeof(object));
                        o = s;
                        break;
                    case "array":
                        var element = type.IsArray ? type.GetElementType() : typeof(object);
                        var items = e.Element("data").Elements("value").Select(v => Parse(v, element)).ToArray();
                        var array = Array.CreateInstance(element, items.Length);
                        Array.Copy(items, array, items.Length);
                        o = array;
                        break;
                    default: o = e.Value; break;
                }
                return o;
            }
        }
    }
}
