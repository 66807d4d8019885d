/*
 * Picks the icon file for a storage location. The static constructor fixes a folder, a default
 * icon and a map from provider id to file name. GetIconPath for a location falls back to the
 * default for non-provider locations and otherwise passes the provider's id to the int overload.
 * That overload joins the folder with the mapped file name, or returns the default when the id has
 * no entry. Every result is a relative path under Resource\Image\Providers, so it resolves against
 * whatever base the caller uses.
 */
using System.Collections.Generic;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;

namespace Rentevia.UI.WPF.Helper
{
	public static class LocationIconUtils
	{
		#region Fields

		private static readonly string path;
		/// <summary>
		/// Several providers share one file: BoxSync and BoxDrive both map to Box.png, and OneDrive
		/// and OneDriveForBusiness both map to Microsoft.png.
		/// </summary>
		private static readonly Dictionary<int, string> providerIdToIconFilenameMap;
		private static readonly string defaultLocationIconPath;

		#endregion

		#region LocationIconUtils

		static LocationIconUtils()
		{
			path = @"Resource\Image\Providers";
			defaultLocationIconPath = Path.Combine(path, @"default.png");
			// The collection initializer calls Add for each entry. If two ProviderId values were
			// equal, the static constructor would throw, and every later use of the class would
			// fail with a TypeInitializationException. Each ProviderId listed here must therefore
			// be distinct.
			providerIdToIconFilenameMap = new Dictionary<int, string> {
				{ AbstractProviderLoader.ProviderIds.Dropbox.ProviderId, @"Dropbox.png" },
				{ AbstractProviderLoader.ProviderIds.BoxSync.ProviderId, @"Box.png" },
				{ AbstractProviderLoader.ProviderIds.BoxDrive.ProviderId, @"Box.png" },
				{ AbstractProviderLoader.ProviderIds.GoogleDrive.ProviderId, @"Google.png" },
				{ AbstractProviderLoader.ProviderIds.GoogleDriveFileStream.ProviderId, @"Google.png.png" },
				{ AbstractProviderLoader.ProviderIds.SugarSync.ProviderId, @"SugarSync.png" },
				{ AbstractProviderLoader.ProviderIds.OneDrive.ProviderId, @"Microsoft.png" },
				{ AbstractProviderLoader.ProviderIds.OneDriveForBusiness.ProviderId, @"Microsoft.png" },
				{ AbstractProviderLoader.ProviderIds.SharePoint.ProviderId, @"SharePoint.png" },
				{ AbstractProviderLoader.ProviderIds.MicrosoftTeams.ProviderId, @"Teams.png" },
				{ AbstractProviderLoader.ProviderIds.HiDrive.ProviderId, @"HiDrive.png" },
				{ AbstractProviderLoader.ProviderIds.SpiderOak.ProviderId, @"SpiderOak.png" },
				{ AbstractProviderLoader.ProviderIds.Storegate.ProviderId, @"Storegate.png" },
				{ AbstractProviderLoader.ProviderIds.MagentaCLOUD.ProviderId, @"Magenta.png" },
				{ AbstractProviderLoader.ProviderIds.Webde.ProviderId, @"webde.png" },
				{ AbstractProviderLoader.ProviderIds.ICloud.ProviderId, @"iCloud.png" },
				{ AbstractProviderLoader.ProviderIds.CloudMe.ProviderId, @"CloudMe.png" },
				{ AbstractProviderLoader.ProviderIds.Livedrive.ProviderId, @"Livedrive.png" },
				{ AbstractProviderLoader.ProviderIds.YandexDisk.ProviderId, @"Yandex.png" },
				{ AbstractProviderLoader.ProviderIds.AmazonDrive.ProviderId, @"Amazon.png" },
				{ AbstractProviderLoader.ProviderIds.HubiC.ProviderId, @"hubiC.png" },
				{ AbstractProviderLoader.ProviderIds.Nutstore.ProviderId, @"Nutstore.png" },
				{ AbstractProviderLoader.ProviderIds.OwnCloud.ProviderId, @"ownCloud.png" },
				{ AbstractProviderLoader.ProviderIds.NextCloud.ProviderId, @"nextCloud.png" },
				{ AbstractProviderLoader.ProviderIds.EgnyteConnect.ProviderId, @"Egnyte.png" },
				{ AbstractProviderLoader.ProviderIds.ExpanDrive.ProviderId, @"ExpanDrive.png" },
				{ AbstractProviderLoader.ProviderIds.MountainDuck.ProviderId, @"MountainDuck.png" },
				{ AbstractProviderLoader.ProviderIds.CloudBerry.ProviderId, @"CloudBerry.png" },
				{ AbstractProviderLoader.ProviderIds.IONOSHiDrive.ProviderId, @"ionos.png" },
				{ AbstractProviderLoader.ProviderIds.LeitzCloud.ProviderId, @"leitz_cloud.png" },
				{ AbstractProviderLoader.ProviderIds.GMXCloud.ProviderId, @"gmx_cloud.png" },
				{ AbstractProviderLoader.ProviderIds.NetworkDrive.ProviderId, @"network.png" },
				{ AbstractProviderLoader.ProviderIds.RemovableDrive.ProviderId, @"removable.png" }
			};
		}

		#endregion

		#region Functions

		public static string GetIconPath(Rentevia.Desktop.Locations.IDesktopLocation desktopLocation)
		{
			// Locations that are not providers all share the default icon.
			if (!desktopLocation.IsProvider)
			{
				return defaultLocationIconPath;
			}

			// This relies on Provider being set whenever IsProvider is true.
			return GetIconPath(desktopLocation.Provider.ProviderId);
		}

		/// <summary>
		/// For example, the BoxDrive id returns Resource\Image\Providers\Box.png. An id that is not
		/// in the map returns the path of default.png, so this method never returns null.
		/// </summary>
		public static string GetIconPath(int providerId)
		{
			if (providerIdToIconFilenameMap.TryGetValue(providerId, out string iconFilename))
			{
				return Path.Combine(path, iconFilename);
			}
			return defaultLocationIconPath;
		}

		#endregion
	}
}
