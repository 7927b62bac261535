using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IXRIRIX.Common.Branding
{
    /// <summary>
    /// Fills a property, field or method parameter with the branding value of <see cref="Key"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class BrandableAttribute : Attribute
    {
        public BrandableAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }

        /// <summary>Members are branded in ascending ordinal order.</summary>
        public int Ordinal { get; set; }
    }

    /// <summary>
    /// Sets the (possibly inherited) property <see cref="Property"/> of the branded object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class BrandablePropertyAttribute : Attribute
    {
        public BrandablePropertyAttribute(string property, string key)
        {
            Property = property;
            Key = key;
        }

        public string Property { get; }
        public string Key { get; }
        public int Ordinal { get; set; }
    }

    /// <summary>
    /// Sets the property <see cref="Property"/> of each of the named fields of the branded object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class BrandableFieldAttribute : Attribute
    {
        public BrandableFieldAttribute(string property, string key, params string[] fields)
        {
            Property = property;
            Key = key;
            // A null list of fields becomes empty, so nothing is set.
            Fields = fields ?? new string[0];
        }

        public string Property { get; }
        public string Key { get; }
        public string[] Fields { get; }
        public int Ordinal { get; set; }
    }

    /// <summary>
    /// The method is called with its [Brandable] parameters filled from the branding.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class BrandableMethodAttribute : Attribute
    {
        public int Ordinal { get; set; }
    }

    public static class BrandingHelper
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Applies the branding to every brandable member of <paramref name="target"/>, public or
        /// not, in ordinal order. Members whose key is absent or can't be converted keep their value;
        /// a branded method is called with default values for such parameters.
        /// </summary>
        public static void ApplyBranding(object target, IBranding branding, BrandingValueConverter converter)
        {
            // A null target or branding leaves everything as it is.
            if (target == null || branding == null)
            {
                return;
            }
            converter = converter ?? BrandingValueConverter.Default;
            var type = target.GetType();
            var actions = new List<Tuple<int, Action>>();

            // Inherited attributes are included, so a base class's brandings apply to derived
            // objects.
            foreach (var a in type.GetCustomAttributes<BrandablePropertyAttribute>(true))
            {
                var attr = a;
                actions.Add(Tuple.Create(attr.Ordinal, (Action)(() => SetMember(target, attr.Property, attr.Key, branding, converter))));
            }

            foreach (var a in type.GetCustomAttributes<BrandableFieldAttribute>(true))
            {
                var attr = a;
                actions.Add(Tuple.Create(attr.Ordinal, (Action)(() =>
                {
                    foreach (var fieldName in attr.Fields)
                    {
                        // A named member that is missing or null is skipped.
                        var owner = GetMemberValue(target, fieldName);
                        if (owner != null)
                        {
                            SetMember(owner, attr.Property, attr.Key, branding, converter);
                        }
                    }
                })));
            }

            // Each class is walked with DeclaredOnly because private members of base classes are
            // not returned from the derived type; this also finds each member exactly once.
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var p in t.GetProperties(All | BindingFlags.DeclaredOnly))
                {
                    var attr = p.GetCustomAttribute<BrandableAttribute>();
                    // Read-only properties are skipped.
                    if (attr != null && p.CanWrite)
                    {
                        var prop = p;
                        actions.Add(Tuple.Create(attr.Ordinal, (Action)(() =>
                        {
                            if (TryGet(branding, converter, attr.Key, prop.PropertyType, out var v)) prop.SetValue(target, v);
                        })));
                    }
                }

                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    var attr = f.GetCustomAttribute<BrandableAttribute>();
                    if (attr != null)
                    {
                        var field = f;
                        actions.Add(Tuple.Create(attr.Ordinal, (Action)(() =>
                        {
                            if (TryGet(branding, converter, attr.Key, field.FieldType, out var v)) field.SetValue(target, v);
                        })));
                    }
                }

                foreach (var m in t.GetMethods(All | BindingFlags.DeclaredOnly))
                {
                    var attr = m.GetCustomAttribute<BrandableMethodAttribute>();
                    if (attr != null)
                    {
                        var method = m;
                        actions.Add(Tuple.Create(attr.Ordinal, (Action)(() =>
                        {
                            var args = method.GetParameters().Select(p =>
                            {
                                var key = p.GetCustomAttribute<BrandableAttribute>()?.Key;
                                if (key != null && TryGet(branding, converter, key, p.ParameterType, out var v)) return v;
                                // A missing or unconvertible parameter gets default(T): null for
                                // references, zero for value types.
                                return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
                            }).ToArray();
                            // The method is called even when none of its parameters could be
                            // filled.
                            method.Invoke(target, args);
                        })));
                    }
                }
            }

            // OrderBy is stable, so equal ordinals keep the order gathered. That order is class
            // properties, then class fields, then from the most derived type down: properties,
            // fields, methods.
            foreach (var action in actions.OrderBy(a => a.Item1))
            {
                action.Item2();
            }
        }

        private static bool TryGet(IBranding branding, BrandingValueConverter converter, string key, Type type, out object value)
        {
            value = null;
            // value is null whenever this returns false.
            return branding.TryGet(key, out var raw) && converter.TryConvert(raw, type, out value);
        }

        private static void SetMember(object target, string name, string key, IBranding branding, BrandingValueConverter converter)
        {
            // The most derived type comes first, and a property comes before a field at each
            // level. The first match ends the search even if its key can't be converted. A
            // read-only property falls through to a field of the same name.
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    if (TryGet(branding, converter, key, p.PropertyType, out var v)) p.SetValue(target, v);
                    return;
                }
                var f = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    if (TryGet(branding, converter, key, f.FieldType, out var v)) f.SetValue(target, v);
                    return;
                }
            }
        }

        private static object GetMemberValue(object target, string name)
        {
            // Unlike SetMember, fields are looked up before properties here, and a property
            // without a getter is passed over.
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(target);
                var p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null && p.CanRead) return p.GetValue(target);
            }
            return null;
        }
    }
}
