/*
 * Finds the folders of the pCloud Drive client, and only while a process named "pCloud Drive" is
 * running. GetPaths first takes the fixed drive whose volume label is "pCloud". It then adds the
 * folders read from the client's SQLite config through the base class's TryGetPathFromDatabase
 * over _dbPath, where ReadPathFromDatabaseConnection turns syncfolder rows into paths. The
 * combined list is reduced to distinct existing directories, with missing ones logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Rentevia.Core.Annotations;
using Rentevia.Desktop.Locations;
using Microsoft.Win32;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Path = Fenvivia.Common.IO.Path;
using Directory = Fenvivia.Common.IO.Directory;
using SpecialFolder = Fenvivia.Common.IO.SpecialFolder;
using SQLite.Net.Attributes;
using SQLite.Net;
using SQLite.Net.Platform.Win32;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
	[UsedImplicitly]
	public class pCloudProviderLoader : AbstractSQLiteProviderLoader
	{
		/// <summary>
		/// Resolves to the client's config.sqlite inside a "pCloud Drive" folder under the user's
		/// local application data.
		/// </summary>
		private readonly string _dbPath = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData), "pCloud Drive", "config.sqlite");
		private readonly AbstractProviderLoader.Identifier _ids = AbstractProviderLoader.ProviderIds.pCloud;
		private readonly bool _supportsMultipleLocations = true;
		private readonly bool _syncStatusEnabled = true;

		public pCloudProviderLoader()
		{

		}

		public override Identifier Ids
		{
			get
			{
				return _ids;
			}
		}

		public override bool SupportsMultipleLocations
		{
			get
			{
				return _supportsMultipleLocations;
			}
		}

		public override bool SyncStatusEnabled
		{
			get
			{
				return _syncStatusEnabled;
			}
		}

		public override byte[] GetVirtualDesktopIniContent()
		{
			// The result is cached through the Memoizer under the key
			// "pCloudProviderLoader.GetVirtualDesktopIniContent".
			return Fenvivia.Common.Cache.Memoizer.Execute<byte[]>($"{nameof(pCloudProviderLoader)}.{nameof(GetVirtualDesktopIniContent)}", () => GetInternalVirtualDesktopIniContent("pCloud Drive - %1 (%2)"));
		}

		public override bool IsSyncAppRunning()
		{
			return Process.GetProcessesByName("pCloud Drive").Length > 0;
		}

		public override string GetName(string path)
		{
			// A drive root such as "P:\" has no parent, so it gets the plain provider name.
			if (new DirectoryInfo(path).Parent == null)
			{
				return Name;
			}

			// For a synced folder ending in "Photos", the trimmed last segment is "Photos" and the
			// result is "{Name} (Photos)"; only a segment equal to Name falls through to the base
			// naming.
			var name = Path.GetFileName(path).Trim(Path.PathSeparatorChars);
			if (name != Name)
			{
				return $"{Name} ({name})";
			}

			return base.GetName(path);
		}

		public override List<string> GetPaths()
		{
			if (!IsSyncAppRunning())
			{
				return null;
			}

			var paths = new List<string>();

			// SingleOrDefault yields null when no fixed drive carries the label and throws when
			// more than one does.
			var mountedDrive = DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed).SingleOrDefault(d => d.VolumeLabel.Equals("pCloud", StringComparison.OrdinalIgnoreCase))?.Name;
			if (Path.Exists(mountedDrive))
			{
				paths.Add(mountedDrive);
			}

			// Folders read from the app's SQLite config are added after the mounted drive, so the
			// drive comes first in the list.
			if (TryGetPathFromDatabase(this._dbPath, out List<string> dbPaths))
			{
				paths.AddRange(dbPaths);
			}

			// filter duplicate and non-existing directories
			var existingPaths = paths.Distinct().Where(Directory.Exists).ToList();
			foreach (var file in paths.Except(existingPaths))
			{
				Log.Settings.Warn($"{nameof(pCloudProviderLoader)} - Skipping not existing directory '{file}'");
			}

			// An empty result becomes null instead of an empty list.
			return existingPaths.Any() ? existingPaths : null;
		}

		[CanBeNull]
		protected override List<string> ReadPathFromDatabaseConnection(SQLiteConnection conn)
		{
			// Only the LocalPath column of each syncfolder row is used, and only paths that exist
			// as directories are kept.
			var syncFolders = conn.Table<SyncFolderRow>().Select(item => item.LocalPath);
			var existing = syncFolders.Where(Directory.Exists).ToList();

			return existing.Any() ? existing : null;
		}

		/// <summary>
		/// Maps the client's syncfolder table; GetPaths reads only LocalPath from it.
		/// </summary>
		[UsedImplicitly]
		[Table("syncfolder")]
		private sealed class SyncFolderRow
		{
			public int Id { get; set; }
			public int ParentId { get; set; }
			public string LocalPath { get; set; }
			public int RemoteFolderId { get; set; }
			public int TotalFileCountHint { get; set; }
			public int TotalSizeHint { get; set; }
			public int NeedRestat { get; set; }
		}
	}
}
