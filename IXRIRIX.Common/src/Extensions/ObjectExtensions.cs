using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IXRIRIX.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>The object as <typeparamref name="T"/>, or default when it is null or of another type.</summary>
        public static T Cast<T>(this object o) => o is T t ? t : default;

        public static T ThrowIfNull<T>(this T o, string name) where T : class
            => o ?? throw new ArgumentNullException(name);

        public static T ThrowIfNull<T>(this T o, Func<Exception> exception) where T : class
            => o ?? throw exception();

        public static TR If<T, TR>(this T o, Func<T, bool> condition, Func<T, TR> then, Func<T, TR> otherwise)
            => condition(o) ? then(o) : otherwise(o);

        public static TR IfNull<T, TR>(this T o, Func<TR> whenNull, Func<T, TR> whenNotNull)
            => o == null ? whenNull() : whenNotNull(o);

        public static void IfNotNull<T>(this T o, Action<T> action)
        {
            if (o != null) action(o);
        }

        /// <summary>
        /// For value types default means zero or false, so 0 takes the whenNullOrDefault branch
        /// just as null does.
        /// </summary>
        public static TR IfNullOrDefault<T, TR>(this T o, Func<T, TR> whenNullOrDefault, Func<T, TR> otherwise)
            => EqualityComparer<T>.Default.Equals(o, default) ? whenNullOrDefault(o) : otherwise(o);

        /// <summary>
        /// Returns default(TR) without calling then, e.g. an int 0 gives 0, not then(0).
        /// </summary>
        public static TR IfNotNullOrDefault<T, TR>(this T o, Func<T, TR> then)
            => EqualityComparer<T>.Default.Equals(o, default) ? default : then(o);

        /// <summary>The exception itself or the first inner one (aggregates searched) of type <typeparamref name="T"/>.</summary>
        public static T FindException<T>(this Exception e) where T : Exception
        {
            // Follows the InnerException chain; the inner exceptions of an aggregate are searched
            // before its own InnerException is followed.
            while (e != null)
            {
                if (e is T t) return t;
                if (e is AggregateException ae)
                {
                    // Recursion covers nested aggregates, and the first match in InnerExceptions
                    // order wins.
                    var found = ae.InnerExceptions.Select(FindException<T>).FirstOrDefault(x => x != null);
                    if (found != null) return found;
                }
                e = e.InnerException;
            }
            return null;
        }
    }

    public static class DateTimeExtensions
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Local and unspecified kinds are converted to UTC first. Fractional seconds are dropped,
        /// e.g. 1.9 s after the epoch gives 1.
        /// </summary>
        public static long DateTimeToUnixTimestampSeconds(this DateTime time) => (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
    }

    public static class TypeExtensions
    {
        /// <summary>
        /// An instance made with the public constructor that takes the most of the given arguments
        /// (matched by type, in any order); null when no constructor fits.
        /// </summary>
        public static object CreateInstanceWithBestAvailableConstructor(this Type type, params object[] args)
        {
            // Constructors are tried by parameter count, highest first. The first whose every
            // parameter gets an argument or its default is used.
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var ps = ctor.GetParameters();
                var values = new object[ps.Length];
                var used = new bool[args.Length];
                var ok = true;
                for (var i = 0; i < ps.Length && ok; i++)
                {
                    var j = -1;
                    for (var k = 0; k < args.Length; k++)
                    {
                        // Null arguments never match, so that parameter must take its default or
                        // the constructor is skipped. Each argument fills at most one parameter,
                        // the first fitting one.
                        if (!used[k] && args[k] != null && ps[i].ParameterType.IsInstanceOfType(args[k])) { j = k; break; }
                    }
                    if (j >= 0) { used[j] = true; values[i] = args[j]; }
                    else if (ps[i].HasDefaultValue) values[i] = ps[i].DefaultValue;
                    else ok = false;
                }
                if (ok) return ctor.Invoke(values);
            }
            return null;
        }
    }

    public static class EventExtensions
    {
        public static void Raise(this EventHandler handler, object sender) => handler?.Invoke(sender, System.EventArgs.Empty);

        /// <summary>
        /// A null e is passed on as EventArgs.Empty, so handlers always receive an instance.
        /// </summary>
        public static void Raise(this EventHandler handler, object sender, System.EventArgs e) => handler?.Invoke(sender, e ?? System.EventArgs.Empty);

        public static void Raise<T>(this EventHandler<T> handler, object sender, T e) => handler?.Invoke(sender, e);
    }
}
