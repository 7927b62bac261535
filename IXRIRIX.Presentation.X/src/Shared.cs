/*
 * Exposes one shared embedded-resource manager, from which views load their HTML pages.
 */
namespace IXRIRIX.Presentation.X;

using System.Reflection;
using MyWebWindow.Misc;

internal static class Shared
{
  public static EmbeddedResourceManager ResourceManager { get; } = new((Assembly)null);
}
