namespace IXRIRIX.Common.Windows.Misc.NonTranslatableControls
{
    /// <summary>Which text property of a component is translated (for TranslatableState.Custom).</summary>
    public class TranslatableInfo
    {
        private TranslatableInfo(object component, string propertyName)
        {
            Component = component;
            PropertyName = propertyName;
        }

        /// <summary>The component whose property is translated; null for the component asked about.</summary>
        public object Component { get; }

        public string PropertyName { get; }

        public static TranslatableInfo Default(object component, string propertyName) => new TranslatableInfo(component, propertyName);
    }
}
