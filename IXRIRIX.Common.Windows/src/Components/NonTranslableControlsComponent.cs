using System;
using System.Collections.Generic;
using System.ComponentModel;
using IXRIRIX.Common.Windows.Misc.NonTranslatableControls;

namespace IXRIRIX.Common.Windows.Components
{
    /// <summary>
    /// Marks controls (or tool strip items) of a form whose texts the form's TranslatableFormComponent leaves as they
    /// are, or translates only in part (Custom: the CustomTranslatableInfo handler names the property).
    /// </summary>
    public class NonTranslableControlsComponent : Component
    {
        private readonly Dictionary<object, TranslatableState> _states = new Dictionary<object, TranslatableState>();

        public NonTranslableControlsComponent()
        {
        }

        public NonTranslableControlsComponent(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler<CustomTranslatableInfoEventArgs> CustomTranslatableInfo;

        public void SetTranslatable(object component, TranslatableState state)
        {
            if (component != null) _states[component] = state;
        }

        /// <summary>True when the component is marked; then <paramref name="info"/> is what to translate of it (null: nothing).</summary>
        internal bool TryGetInfo(object component, out TranslatableInfo info)
        {
            info = null;
            if (!_states.TryGetValue(component, out var state)) return false;
            if (state != TranslatableState.Custom) return true;
            var e = new CustomTranslatableInfoEventArgs { Component = component };
            CustomTranslatableInfo?.Invoke(this, e);
            if (e.Info != null) info = TranslatableInfo.Default(e.Info.Component ?? component, e.Info.PropertyName);
            return true;
        }

        public class CustomTranslatableInfoEventArgs : System.EventArgs
        {
            public object Component { get; set; }
            public TranslatableInfo Info { get; set; }
            public bool Handled { get; set; }
        }
    }
}
