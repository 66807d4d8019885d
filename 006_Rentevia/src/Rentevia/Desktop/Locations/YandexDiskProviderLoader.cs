/*
 * Returns the single Yandex.Disk folder recorded in the current user's registry, or null if none
 * is recorded or the folder does not exist.
 */
using System.Collections.Generic;
using Rentevia.Core.Annotations;
using Fenvivia.Common.IO;
using Microsoft.Win32;
using Fenvivia.Common;

namespace Rentevia.Desktop.Locations
{
	[UsedImplicitly]
	public class YandexDiskProviderLoader : AbstractProviderLoader
	{
		public YandexDiskProviderLoader()
		{

		}

		public override Identifier Ids
		{
			get
			{
				return AbstractProviderLoader.ProviderIds.YandexDisk;
			}
		}

		public override bool SyncStatusEnabled
		{
			get
			{
				return true;
			}
		}

		public override bool SupportsMultipleLocations
		{
			get
			{
				return false;
			}
		}

		[CanBeNull]
		public override List<string> GetPaths()
		{
			string value;

			// The "Dir" value under Software\Yandex\Disk is tried first; a value that is not a
			// string counts as missing.
			using (var key = Registry.CurrentUser.OpenSubKey("Software\\Yandex\\Disk"))
			{
				value = key?.GetValue("Dir") as string;
			}

			if (value == null)
			{
				using (var key = Registry.CurrentUser.OpenSubKey("Software\\Yandex\\Yandex.Disk"))
				{
					if (key == null)
					{
						return null;
					}

					// The fallback key is checked for "Dir" first and then "RootDir".
					value = (key.GetValue("Dir") ?? key.GetValue("RootDir")) as string;
				}
			}

			// The folder must exist, and the result is always a one-element list.
			if (!Directory.Exists(value))
			{
				return null;
			}

			var paths = new List<string>();
			paths.Add(value);
			return paths;
		}
	}
}
