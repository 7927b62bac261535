/*
 * Reads manifest resources embedded in an assembly, as bytes or as UTF-8 text, by a name relative
 * to the assembly's simple name.
 */
using System;
using System.IO;
using System.Reflection;
using MyWebWindow.Extensions;

namespace MyWebWindow.Misc
{
    public class EmbeddedResourceManager
    {
        private readonly string _assemblyName;

        public EmbeddedResourceManager(Assembly assembly = null)
        {
            // With no assembly given, the assembly of the method that called this constructor is
            // used, not this library's own.
            Assembly = assembly ?? Assembly.GetCallingAssembly();
            _assemblyName = Assembly.GetName().Name;
        }

        public Assembly Assembly { get; }

        public bool Exists(string name)
        {
            // Names are prefixed with the assembly name and a dot, so Exists("a.txt") in assembly
            // Foo looks up "Foo.a.txt".
            return Assembly.GetManifestResourceInfo(_assemblyName + "." + name) != null;
        }

        public byte[] GetBytes(string name)
        {
            Stream s = null;

            try
            {
                s = Assembly.GetManifestResourceStream(_assemblyName + "." + name);
                if (s == null)
                    throw new Exception($"Resource not found: {name}");

                return s.ReadFully();
            }
            finally
            {
                s?.Dispose();
            }
        }

        public string GetString(string name)
        {
            return System.Text.Encoding.UTF8.GetString(GetBytes(name));
        }
    }
}
