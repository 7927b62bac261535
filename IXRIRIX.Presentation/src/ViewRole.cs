namespace IXRIRIX.Presentation
{
    /// <summary>
    /// Names of the application's windows by what they are for; the view factory maps each name
    /// to the view type of the UI in use.
    /// </summary>
    public static class ViewRole
    {
        public const string Main = "ViewRole.Main";
        public const string ProductCode = "ViewRole.ProductCode";
        public const string Splash = "ViewRole.Splash";
        public const string Login = "ViewRole.Login";
        public const string Configuration = "ViewRole.Configuration";
        public const string CrmContact = "ViewRole.CrmContact";
        public const string Presence = "ViewRole.Presence";
        public const string CallHistory = "ViewRole.CallHistory";
    }
}
