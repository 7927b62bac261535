using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Windows.Attributes;
using IXRIRIX.Common.Windows.Misc.NonTranslatableControls;

namespace IXRIRIX.Common.Windows.Components
{
    /// <summary>
    /// Translates the texts of its form (title, controls, tool strip and menu items) into the current language,
    /// except what a NonTranslableControlsComponent (of the same container, the form's or a user control's on it) or
    /// [NonTranslatableControl] excludes.
    /// The designer texts are kept, so translating again (after a language change) starts from them.
    /// </summary>
    public class TranslatableFormComponent : Component
    {
        private readonly Dictionary<(object, string), string> _originals = new Dictionary<(object, string), string>();

        public TranslatableFormComponent()
        {
        }

        public TranslatableFormComponent(IContainer container)
        {
            container.Add(this);
        }

        public Control Owner { get; set; }

        public void Translate()
        {
            if (Owner == null) return;
            var excluded = Container?.Components.OfType<NonTranslableControlsComponent>().ToArray()
                           ?? new NonTranslableControlsComponent[0];
            TranslateObject(Owner, excluded);
        }

        private void TranslateObject(object o, NonTranslableControlsComponent[] excluded)
        {
            if (o == null || o.GetType().GetCustomAttributes(typeof(NonTranslatableControlAttribute), true).Any()) return;
            // A form or user control made by the designer keeps its own marks in its "components" container.
            if (o is ContainerControl cc && cc.GetType().GetField("components", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(cc) is IContainer own)
                excluded = excluded.Concat(own.Components.OfType<NonTranslableControlsComponent>()).ToArray();
            // What the user types is not translated, unless a Custom mark names a property (e.g. a cue text).
            var info = o is TextBoxBase || o is ComboBox || o is ToolStripTextBox ? null : TranslatableInfo.Default(o, "Text");
            foreach (var nt in excluded)
            {
                if (nt.TryGetInfo(o, out var marked)) info = marked;
            }
            if (info != null) TranslateProperty(info.Component, info.PropertyName);

            switch (o)
            {
                case ToolStrip strip:
                    foreach (ToolStripItem item in strip.Items) TranslateObject(item, excluded);
                    break;
                case ToolStripDropDownItem dropDown:
                    foreach (ToolStripItem item in dropDown.DropDownItems) TranslateObject(item, excluded);
                    break;
            }
            if (o is Control control)
            {
                foreach (Control child in control.Controls) TranslateObject(child, excluded);
                if (control.ContextMenuStrip != null) TranslateObject(control.ContextMenuStrip, excluded);
            }
        }

        private void TranslateProperty(object component, string name)
        {
            var property = component.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property == null || property.PropertyType != typeof(string) || !property.CanWrite) return;
            if (!_originals.TryGetValue((component, name), out var original))
            {
                original = (string)property.GetValue(component);
                _originals[(component, name)] = original;
            }
            if (!string.IsNullOrEmpty(original)) property.SetValue(component, Translator.TranslateText(original));
        }
    }
}
