/*
 * Product name and version, sent in Initial events and returned by GetVersion.
 */
namespace IXRIRIX.AddinHost.Models {
	public class VersionModel {
		public string ProductName { get; set; }
		public string ProductVersion { get; set; }
	}
}
