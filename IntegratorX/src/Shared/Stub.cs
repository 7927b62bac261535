namespace IntegratorX.Shared
{
    /// <summary>
    /// Marks the assembly that holds the web assets (src/Shared/WebAssets: the LoginWindow page and
    /// what it loads); the program adds it to the web windows' resource locators.
    /// </summary>
    public sealed class Stub
    {
    }
}
