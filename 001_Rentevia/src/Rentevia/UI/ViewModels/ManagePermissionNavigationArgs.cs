/*
 * Navigation arguments for the ManagePermission destination that carry a virtual path.
 */
namespace Rentevia.UI.ViewModels
{
	public class ManagePermissionNavigationArgs : SecNavigationEventArgs
	{
		/// <summary>
		/// The constructor is private, so this is the only way to build one, and the destination is
		/// fixed.
		/// </summary>
		public static ManagePermissionNavigationArgs Create(string virtualPath)
		{
			return new ManagePermissionNavigationArgs(ManagePermission, virtualPath);
		}

		private ManagePermissionNavigationArgs(string destination,string virtualPath) : base(destination)
		{
			this.VirtualPath = virtualPath;
		}

		public string VirtualPath { get; set; }
	}
}
