namespace Device.Xsi
{
    /// <summary>
    /// Which XSI directory holds the user's colleagues.
    /// </summary>
    public enum DirectoryMode
    {
        Enterprise,
        Group
    }
}
