using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UCClient;

namespace Addins
{
    /// <summary>
    /// A configuration page of a directory add-in, shown by the host's setup. ConfigCore moves the
    /// page's fields to and from the configuration packet; the base part is the "entities" list,
    /// a checklist of the names of the enum given to AddEntities.
    /// </summary>
    public class ConfigBase : UserControl
    {
        private CheckedListBox entitiesList;

        public virtual string AddinName { get; set; } = "";

        public virtual Icon AddinIcon { get; set; }

        /// <summary>The key the page encrypts secrets with.</summary>
        public string EncryptionKey { get; set; } = "";

        /// <summary>Set once the page's texts have been translated, so subclasses lay out their fields anew.</summary>
        public bool Translated { get; protected set; }

        /// <summary>The right edge of the widest label, where fields may start.</summary>
        public int RightmostLabel { get; set; }

        public dbPacket Config
        {
            get => ConfigCore;
            set => ConfigCore = value;
        }

        /// <summary>The page's values; the base reads and writes the "entities" list.</summary>
        public virtual dbPacket ConfigCore
        {
            get
            {
                var packet = new dbPacket("Config");
                var entities = packet.get_SubPacket("entities");
                if (entitiesList != null)
                    foreach (var item in entitiesList.CheckedItems)
                        entities.AppendValues(item.ToString());
                return packet;
            }
            set
            {
                if (entitiesList == null || value == null)
                    return;
                var entities = value.get_SubPacket("entities", false);
                if (!entities.Valid())
                    return;
                for (var i = 0; i < entitiesList.Items.Count; i++)
                    entitiesList.SetItemChecked(i, entities.HasSubPacket(entitiesList.Items[i].ToString()));
            }
        }

        /// <summary>Checks the settings against the service and tells the user the outcome.</summary>
        public virtual void Test()
        {
        }

        /// <summary>Adds the entities checklist with the enum's names, the default one checked.</summary>
        protected void AddEntities(Enum defaultEntity)
        {
            entitiesList = new CheckedListBox { Name = "entities", CheckOnClick = true, Dock = DockStyle.Bottom, Height = 80 };
            foreach (var name in Enum.GetNames(defaultEntity.GetType()))
                entitiesList.Items.Add(name, name == defaultEntity.ToString());
            Controls.Add(entitiesList);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Utility.Trans.TranslateComponent(this);
            Translated = true;
            PerformLayout();
        }
    }
}
