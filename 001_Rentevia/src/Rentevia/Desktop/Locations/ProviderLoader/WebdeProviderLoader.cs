/*
 * Finds the sync folder through the base loader's search and narrows the result to one path, since
 * this provider supports a single location. The sync client counts as running when any process
 * named SyncStarter exists, and the desktop.ini content points the folder icon and localized name
 * at magentacloud resources.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Fenvivia.Common.Logging;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
	public class WebdeProviderLoader : AbstractIterateProviderLoader
	{
		/// <summary>
		/// Gets the unique identifier of the provider
		/// </summary>
		public override Identifier Ids => ProviderIds.Webde;

		/// <summary>
		/// Gets value indicating whether this provider supports multiple locations
		/// </summary>
		public override bool SupportsMultipleLocations => false;

		public override bool IsSyncAppRunning()
		{
			return Process.GetProcessesByName("SyncStarter").Length > 0;
		}

		protected override string GetVirtualDesktopIniContentString()
		{
			return "IconResource=magentacloud.ico,0\nLocalizedResourceName=@magentacloud.dll,-100\n";
		}

		public override List<string> GetPaths()
		{
			var paths = base.GetPaths();
			// A null result from the base search is passed on unchanged.
			if (paths == null)
			{
				return paths;
			}

			// Only the first entry of the base list is kept, and the full list is logged. An empty
			// list is returned as it is, not as null.
			if (paths.Count > 1)
			{
				Log.ProviderDetection.Warn("Multiple magenta paths got detected. This is likely from an uninstalled magenta client. Using the first path by alphabetical order.", paths);
				return new List<string> { paths.First() };
			}

			return paths;
		}
	}
}
