namespace Device.Xsi.Client
{
    public partial class Profile
    {
        public bool IsEnterprise => details?.serviceProvider?.isEnterprise == true;

        /// <summary>
        /// Users of an enterprise look colleagues up in the enterprise directory, others in their group's.
        /// </summary>
        public DirectoryMode DirectoryMode => IsEnterprise ? DirectoryMode.Enterprise : DirectoryMode.Group;

        public string FullName => string.Join(" ", details?.firstName, details?.lastName).Trim();
    }
}
