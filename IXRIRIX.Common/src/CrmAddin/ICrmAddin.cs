using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Storage;

namespace IXRIRIX.Common.CrmAddin
{
    /// <summary>
    /// A CRM add-in instance: loaded with its own storage, it offers record types and, through the
    /// feature interfaces it implements (search, cursor, actions ...), its data.
    /// </summary>
    public interface ICrmAddin
    {
        string Id { get; }

        Task Load(IKeyValueStorage storage);

        Task Unload();

        IEnumerable<AddressBookRecordType> RecordTypes { get; }

        /// <summary>The add-in's settings; null when it has none.</summary>
        ICrmConfiguration CreateConfiguration();
    }

    /// <summary>Base of the CRM add-ins written against this interface (not legacy ones).</summary>
    public abstract class CrmAddinBase : ICrmAddin
    {
        protected CrmAddinBase(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public abstract Task Load(IKeyValueStorage storage);

        public virtual Task Unload() => Task.CompletedTask;

        public virtual IEnumerable<AddressBookRecordType> RecordTypes => Enumerable.Empty<AddressBookRecordType>();

        public virtual ICrmConfiguration CreateConfiguration() => null;
    }

    /// <summary>Makes the wrapper of a legacy add-in (the program's container knows how).</summary>
    public interface ICrmAddinLegacyFactory
    {
        ICrmAddin CreateLegacyCrmAddin(CrmAddinType infoType, string addinId);
    }

    /// <summary>
    /// Which add-in class an instance is made of: a type of an add-in assembly, or a legacy add-in
    /// named by its type name, with the features the legacy add-in declares.
    /// </summary>
    public class CrmAddinType
    {
        public CrmAddinType(string typeFullName, string assemblyLocation = null, bool isLegacy = false)
        {
            TypeFullName = typeFullName;
            AssemblyLocation = assemblyLocation;
            IsLegacy = isLegacy;
        }

        public static CrmAddinType FromType(Type type) => new CrmAddinType(type.FullName, type.Assembly.Location);

        public string TypeFullName { get; }

        public string AssemblyLocation { get; }

        public bool IsLegacy { get; }

        public bool LegacyCursorFeature { get; set; }

        public bool LegacySearchFeature { get; set; }

        public bool LegacyActivityFeatureCreate { get; set; }

        public bool LegacyActivityFeatureShow { get; set; }

        public bool LegacyActionFeature { get; set; }

        /// <summary>The add-in class; null for legacy add-ins or when its assembly can't be loaded.</summary>
        public Type GetRealType()
        {
            if (IsLegacy)
                return null;
            try
            {
                var loaded = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(TypeFullName, false)).FirstOrDefault(t => t != null);
                if (loaded != null || AssemblyLocation.IsNullOrEmpty() || !File.Exists(AssemblyLocation))
                    return loaded;
                return Assembly.LoadFrom(AssemblyLocation).GetType(TypeFullName, false);
            }
            catch (Exception e)
            {
                Logger.Warning($"Add-in type {TypeFullName}: {e.Message}");
                return null;
            }
        }

        public override string ToString() => TypeFullName;
    }

    /// <summary>An add-in class offered to the user: its type, description and icons.</summary>
    public class CrmAddinInfo
    {
        public CrmAddinInfo(CrmAddinType type, string description, ImageSet iconSet = null)
        {
            Type = type;
            Description = description;
            IconSet = iconSet;
        }

        public CrmAddinType Type { get; }

        public string Description { get; }

        public ImageSet IconSet { get; }

        /// <summary>The description as shown: translated, or the type name when there is none.</summary>
        public string GetDescription() => Description.IsNullOrEmpty() ? Type?.TypeFullName : Description.Translate();

        public override string ToString() => GetDescription();
    }

    /// <summary>The add-in classes found in the assemblies beside the program.</summary>
    public static class TypeEnumerator
    {
        private static Item[] _crmAddins;

        public class Item
        {
            public Item(Type type, CrmAddinInfo info)
            {
                Type = type;
                Info = info;
            }

            public Type Type { get; }

            public CrmAddinInfo Info { get; }
        }

        /// <summary>Public, non-abstract CrmAddinBase classes of the loaded assemblies and of the dlls in the program folder.</summary>
        public static Item[] CrmAddins => _crmAddins ??= Enumerate().ToArray();

        private static IEnumerable<Item> Enumerate()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(folder, "*.dll"))
            {
                if (assemblies.Any(a => string.Equals(SafeLocation(a), file, StringComparison.OrdinalIgnoreCase)))
                    continue;
                try
                {
                    var name = AssemblyName.GetAssemblyName(file);
                    if (assemblies.All(a => a.GetName().Name != name.Name))
                        assemblies.Add(Assembly.LoadFrom(file));
                }
                catch (Exception)
                {
                    // not a managed assembly
                }
            }
            foreach (var a in assemblies)
            {
                Type[] types;
                try
                {
                    types = a.GetExportedTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var t in types.Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(CrmAddinBase))))
                {
                    var description = t.GetCustomAttribute<DescriptionAttribute>()?.Description ?? t.Name;
                    yield return new Item(t, new CrmAddinInfo(CrmAddinType.FromType(t), description, ImageSet.FromResources(t.Assembly, t.Name)));
                }
            }
        }

        private static string SafeLocation(Assembly a)
        {
            try
            {
                return a.Location;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
