using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Storage;
using UCClient;
using CrmButton = IXRIRIX.Common.CrmAddin.Button;

namespace CrmAddin.Legacy
{
    /// <summary>
    /// The settings of a legacy add-in: one button per configuration page it lists
    /// (ConfigurationControls\PageN\{Id, Name}). A button shows the page (the control the add-in
    /// gives for the page id: a ConfigBase, or an older page with Config and Test) in a dialog with
    /// Test, OK and Cancel, or, where the add-in has its own settings dialog (configure), that one;
    /// OK takes the values into the configuration packet, which is kept in the add-in's storage.
    /// </summary>
    public class LegacyConfiguration : ICrmConfiguration
    {
        private readonly addinsBase _legacy;
        private dbPacket _config = new dbPacket("Config");

        public LegacyConfiguration(addinsBase legacy)
        {
            _legacy = legacy;
            var pages = legacy.ConfigurationPages;
            Controls = (pages == null ? Enumerable.Empty<dbPacket>() : pages.SubPackets)
                .Select(page => CreatePageButton(page.get_Value("Id", "").ToString(), page.get_Value("Name", "").ToString()))
                .ToArray();
        }

        public IEnumerable<BaseControl> Controls { get; }

        /// <summary>The configuration packet as edited so far.</summary>
        public dbPacket Config => _config;

        public async Task LoadConfig(IKeyValueStorage storage) => _config = await LegacyAddin.ReadConfig(storage).ConfigureAwait(false);

        public Task SaveConfig(IKeyValueStorage storage) => storage.SetString(LegacyAddin.ConfigKey, _config.OuterXml);

        /// <summary>Takes the values of a page: each replaces the value of the same name.</summary>
        public void Apply(dbPacket values)
        {
            foreach (var value in values.SubPackets)
            {
                _config.get_SubPacket(value.Name, false).RemoveFromParent();
                _config.Append(value.Clone(""));
            }
        }

        private BaseControl CreatePageButton(string id, string name)
        {
            var button = new CrmButton { Id = id, Label = name + "..." };
            button.Click += (s, e) => ShowPage(id, name);
            return button;
        }

        private void ShowPage(string id, string name)
        {
            // Nothing configured yet is no configuration to the pages (null), as they expect.
            var config = _config.SubPackets.Count == 0 ? null : _config;

            // An add-in with its own settings dialog (configure) shows that instead of its page.
            var configure = _legacy.GetType().GetMethod("configure", BindingFlags.Instance | BindingFlags.NonPublic);
            if (configure?.DeclaringType != typeof(addinsBase))
            {
                if (_legacy.Configure(ref config) == DialogResult.OK)
                    Apply(config);
                return;
            }

            // A page is a ConfigBase or an older UserControl page; both have Config and Test.
            if (!(_legacy.GetProperty(id) is Control control))
                return;
            dynamic page = control;
            page.Config = config;
            using (var form = new Form { Text = $"{_legacy.AddinTitle} - {name}", ClientSize = new System.Drawing.Size(460, 380), StartPosition = FormStartPosition.CenterParent })
            {
                var test = new System.Windows.Forms.Button { Text = "Test" };
                test.Click += (s, e) => page.Test();
                var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                buttons.Controls.AddRange(new Control[] { cancel, ok, test });
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() == DialogResult.OK)
                    Apply((dbPacket)page.Config);
                // The add-in keeps its page for the next time: it must outlive the dialog.
                form.Controls.Remove(control);
            }
        }
    }
}
