using System;
using System.Threading.Tasks;

namespace IXRIRIX.Common.Addin
{
    /// <summary>
    /// Marks an add-in class for discovery: its id and the description shown to the user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class AddinDescriptionAttribute : Attribute
    {
        public AddinDescriptionAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public string Description { get; set; }
    }

    /// <summary>
    /// The settings panel of an add-in: it edits the add-in's configuration text.
    /// </summary>
    public interface IAddinConfigControl
    {
        void LoadConfig(string config);

        string SaveConfig();

        void Destroy();
    }

    /// <summary>
    /// An add-in: loaded with its configuration text, unloaded on exit or when disabled.
    /// </summary>
    public abstract class AddinBase
    {
        protected AddinBase(string id, string description)
        {
            Id = id;
            Description = description;
        }

        public string Id { get; }

        public string Description { get; }

        public virtual Task Load(string cfg) => Task.CompletedTask;

        public virtual Task Unload() => Task.CompletedTask;

        /// <summary>The add-in's settings panel; null when it has none.</summary>
        public virtual IAddinConfigControl CreateConfigControl() => null;
    }
}
