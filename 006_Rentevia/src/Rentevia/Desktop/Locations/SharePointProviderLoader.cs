/*
 * Finds SharePoint libraries synced by the OneDrive client, reading the account keys under the
 * base class's next-gen registry key whose names match "Business" plus optional digits. The value
 * names under each account's Libraries subkeys are collected. While they are read, each library
 * directory gets the cloud-files flag of its account through UpdateCloudFilesEnabled. GetPaths
 * drops the entries already returned by GetNextGenPaths and reports the distinct existing parent
 * directories of the rest.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Desktop.Locations
{
	[UsedImplicitly]
	public class SharePointProviderLoader : AbstractOneDriveProviderLoader
	{
		/// <summary>
		/// Matches "Business", "Business1" or "Business12", but not "Personal" or "BusinessX".
		/// </summary>
		private readonly Regex accountSubkeyRegex = new Regex(@"^Business\d*$");

		public override Identifier Ids => ProviderIds.SharePoint;

		protected override Regex AccountSubkeyRegex
		{
			get
			{
				return this.accountSubkeyRegex;
			}
		}

		public override Priority ActivationPriority => Priority.VeryHigh;

		public override AuthenticatorType StorageType
		{
			get
			{
				return AuthenticatorType.OneDrive | AuthenticatorType.OneDriveForBusiness;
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
				return true;
			}
		}

		public override bool ShareSecurePublicLinkSupported
		{
			get
			{
				return false;
			}
		}

		public override bool MobileLocationLinkSupported
		{
			get
			{
				return false;
			}
		}

		public override string GetName([CanBeNull] string path)
		{
			// The last path segment is shown in brackets, so ".../Team - Docs" becomes "{Name}
			// (Team - Docs)".
			return $"{this.Name} ({this.GetFolderName(path)})";
		}

		public override string GetFolderName([CanBeNull] string path)
		{
			return Fenvivia.Common.IO.Path.GetFileName(path);
		}

		public override bool IsSyncAppRunning()
		{
			// The running check looks for a process named "SPPsync".
			return System.Diagnostics.Process.GetProcessesByName("SPPsync").Length > 0;
		}

		[CanBeNull]
		public override List<string> GetPaths()
		{
			// A null from GetNextGenPaths counts as an empty list, so the Except below still
			// works.
			var nextGenPaths = GetNextGenPaths() ?? new List<string>();

			var isUsingCloudFiles = TryGetNextGenCloudFilesPaths(out var nextGenCloudFilesPaths);

			if (isUsingCloudFiles)
			{
				var nonMigratedNextGenPaths = nextGenCloudFilesPaths.Except(nextGenPaths).ToList(); // ensure to search only for paths which are not auto-migrated yet to avoid duplicates
				// Each remaining entry is reduced to its parent directory, and duplicates are
				// removed with the path comparer before the existence check.
				var folders = nonMigratedNextGenPaths.Select(Fenvivia.Common.IO.Path.GetDirectoryName).Distinct(Fenvivia.Common.IO.Path.EqualityComparer).Where(Fenvivia.Common.IO.Path.Exists).ToList();

				return folders.Any() ? folders : null;
			}

			// No readable next-gen key, or any exception while reading it, gives null even when
			// GetNextGenPaths found paths.
			return null;
		}


		/// <summary>
		/// Returns false with paths left null when the key is missing or anything throws. Otherwise
		/// it returns true with all collected value names, which may be an empty array.
		/// </summary>
		private bool TryGetNextGenCloudFilesPaths(out string[] paths)
		{
			paths = null;

			try
			{
				var result = new List<string>();
				using (var nextGenKey = this.OpenNextGenKey())
				{
					if (nextGenKey == null)
					{
						return false;
					}

					var accountSubkeyNames = GetSubKeyNames(nextGenKey, this.AccountSubkeyRegex);
					foreach (var accountSubkeyName in accountSubkeyNames)
					{
						using (var subkey = nextGenKey.OpenSubKey(accountSubkeyName))
						{
							// Read once per account and applied to every library directory of that
							// account.
							var libraryStatusEnabled = this.GetCloudFilesEnabled(subkey);

							using (var librariesKey = subkey.OpenSubKey(@"Libraries"))
							{
								if (librariesKey == null)
								{
									continue;
								}

								foreach (var librarySubkeyName in librariesKey.GetSubKeyNames())
								{
									using (var subkeyLibrary = librariesKey.OpenSubKey(librarySubkeyName))
									{
										if (subkeyLibrary == null)
										{
											continue;
										}

										// The paths are the value names of the library key, not
										// its values.
										var subPaths = subkeyLibrary.GetValueNames();
										var uniqueSubPaths = subPaths.Select(Fenvivia.Common.IO.Path.GetDirectoryName).Distinct(Fenvivia.Common.IO.Path.EqualityComparer);
										foreach (var uniqueSubPath in uniqueSubPaths)
										{
											this.UpdateCloudFilesEnabled(uniqueSubPath, libraryStatusEnabled);
										}

										// The full value names are kept here; GetPaths reduces
										// them to directories afterwards.
										result.AddRange(subPaths);
									}
								}
							}
						}
					}

					paths = result.ToArray();
					return true;
				}
			}
			catch
			{
				return false;
			}
		}
	}
}
