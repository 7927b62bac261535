using System;

namespace IXRIRIX.Common.Windows.Attributes
{
    /// <summary>Controls of a class with this attribute show data, not UI text: their texts are never translated.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class NonTranslatableControlAttribute : Attribute
    {
    }
}
