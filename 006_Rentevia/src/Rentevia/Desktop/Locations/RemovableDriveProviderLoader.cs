/*
 * Reports each ready, existing removable drive as a separate location, unless the
 * AutoDetectRemovableDrives setting is off or the drive is a mapped network drive. These locations
 * have very low activation priority and are removed when they no longer exist. Each one is named
 * by its volume label and drive letter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Desktop.Locations;
using Rentevia.Common.IO;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Directory = Fenvivia.Common.IO.Directory;

namespace Rentevia.Desktop.Locations
{
	[UsedImplicitly]
	public class RemovableDriveProviderLoader : AbstractProviderLoader
	{
		public RemovableDriveProviderLoader()
		{

		}

		public override AbstractProviderLoader.Identifier Ids
		{
			get
			{
				return AbstractProviderLoader.ProviderIds.RemovableDrive;
			}
		}

		public override bool RemoveWhenNotExisting
		{
			get
			{
				return true;
			}
		}

		public override Priority ActivationPriority
		{
			get
			{
				return AbstractProviderLoader.Priority.VeryLow;
			}
		}

		public override bool SyncStatusEnabled
		{
			get
			{
				return false;
			}
		}

		public override bool SupportsMultipleLocations
		{
			get
			{
				return true;
			}
		}

		public override string GetName(string path)
		{
			// For "E:\" labelled "USB" the name is "USB (E)"; a missing or empty label uses the
			// localized removable-disk text.
			var label = DriveUtils.GetVolumeLabel(path, DriveType.Removable);
			if (string.IsNullOrEmpty(label))
			{
				label = SecStrings.LAB_RemovableDisk;
			}

			return $"{label} ({path[0]})";
		}

		public override List<string> GetPaths()
		{
			if (!DefaultRenteviaSettings.Instance.ApplicationSettings.AutoDetectRemovableDrives)
			{
				return null;
			}

			try
			{
				// Mapped network drives are excluded so that only local removable media are
				// reported.
				var excludedDrivePaths = RegistryUtils.Network.MappedDrivePaths;
				var drives = DriveInfo.GetDrives().
					Where(d => d.DriveType == DriveType.Removable && d.IsReady && 
						Directory.Exists(d.Name) && !excludedDrivePaths.ContainsIgnoreCase(d.Name)).
					Select(d => d.Name).
					ToList();

				return drives.Count == 0 ? null : drives;
			}
			catch (Exception e)
			{
				Log.Settings.Error($"Error in {Name}.{nameof(this.GetPaths)}()");
				Log.Settings.Error(e);
				return null;
			}
		}
	}
}
