namespace IXRIRIX.Common.Windows.Extensions
{
    /// <summary>Extensions of components (named by 007's alias; none of its members is called yet).</summary>
    public static class ComponentExtensions
    {
    }
}
