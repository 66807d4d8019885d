/*
 * Keeps mobile locations in memory, keyed by Id, and persists only their ids as an encrypted
 * settings object through SettingsStorage. RestoreFromDatabase loads or creates that object and
 * rebuilds each MobileLocation from its id. CreateOrUpdate, Remove and RemoveAll then change the
 * dictionary and the stored id list together and save. CreateOrUpdate uses Dao without a null
 * check, so RestoreFromDatabase must run first; Remove and RemoveAll skip persistence when it has
 * not.
 */
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Core.Location
{
	public class MobileLocationDao
	{
		protected MobileLocationSettings Dao { get; private set; }
		public Dictionary<string, MobileLocation> MobileLocations { get; private set; }

		public MobileLocationDao()
		{
			this.MobileLocations = new Dictionary<string, MobileLocation>();
		}

		public void RestoreFromDatabase()
		{
			try
			{
				// Falls back to a fresh, empty settings object when nothing is stored yet.
				this.Dao = SettingsStorage.Stored<MobileLocationSettings>() ? SettingsStorage.Load<MobileLocationSettings>() : SettingsStorage.Create<MobileLocationSettings>();

				// Select is lazy, so each MobileLocation is constructed while the loop enumerates.
				// A constructor that throws escapes the inner catch, lands in the outer one and
				// stops the remaining ids from being restored.
				var mobileLocations = this.Dao.MobileLocations.Select(x => new MobileLocation(x));

				foreach(var locations in mobileLocations)
				{
					try
					{
						locations.RestoreFromDatabase();
						// Only locations that restore without error enter the dictionary. A
						// failing id is logged and skipped but stays in the stored list.
						this.MobileLocations[locations.Id] = locations;
					}
					catch(Exception ex)
					{
						Log.MobileLocation.Error("error restoring path "+ locations.Id);
						Log.MobileLocation.Error(ex);
					}
				}
			}
			catch(Exception ex)
			{
				Log.MobileLocation.Error("error restoring mobileLocations");
				Log.MobileLocation.Error(ex);
			}
		}

		public void CreateOrUpdate(MobileLocation mobileLocation)
		{
			this.MobileLocations[mobileLocation.Id] = mobileLocation;
			// Removing before adding keeps each id in the stored list once. Remove returns true
			// when the id was already there.
			var update = this.Dao.MobileLocations.Remove(mobileLocation.Id);
			if(update)
			{
				Log.MobileLocation.Info("adding new mobileLocation with id : {0}  mobileLocationName: {1}", mobileLocation.Id, mobileLocation.DisplayName);
			}

			this.Dao.MobileLocations.Add(mobileLocation.Id);
			SettingsStorage.Save(this.Dao);
			Log.MobileLocation.Info("stored new mobileLocation with id : {0}  mobileLocationName: {1}", mobileLocation.Id, mobileLocation.DisplayName);
		}

		public void Remove(MobileLocation mobileLocation)
		{
			this.MobileLocations.Remove(mobileLocation.Id);

			mobileLocation.DoCleanOnDelete();

			if(this.Dao != null)
			{
				try
				{
					this.Dao.MobileLocations.Remove(mobileLocation.Id);
					SettingsStorage.Save(this.Dao);
				}
				catch(Exception ex)
				{
					Log.MobileLocation.Error("removing mobileLocation with id {0}  and mobileLocationName {1} failed", mobileLocation.Id, mobileLocation.DisplayName);
					Log.MobileLocation.Error(ex);
				}
			}
		}

		public void RemoveAll()
		{
			this.MobileLocations.Clear();
			if(this.Dao != null)
			{
				try
				{
					this.Dao.MobileLocations.Clear();
					SettingsStorage.Save(this.Dao);
				}
				catch(Exception ex)
				{
					Log.MobileLocation.Error("removing all mobileLocations failed");
					Log.MobileLocation.Error(ex);
				}
			}
		}

		protected class MobileLocationSettings : ISettings, IResettable
		{
			[JsonProperty("mobileLocations")]
			public List<string> MobileLocations { get; set; } = new List<string>();

			public void Reset() => MobileLocations.Clear();
			public string Id => "Rentevia.Core.MobileLocation.MobileLocationSettings";
			public bool Encrypted => true;
		}
	}
}
