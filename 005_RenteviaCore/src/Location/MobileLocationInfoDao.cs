/*
 * Stores MobileLocationInfo records in an encrypted settings list, which is loaded or created when
 * the DAO is constructed. Records are matched to a MobileLocation by MobileLocationId. GetOrNull
 * finds the record and reattaches the unserialized MobileLocation. CreateOrUpdate and Clear build
 * on GetOrNull and save the whole list after each change.
 */
using Rentevia.Core.Annotations;
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Core.Location
{
	public class MobileLocationInfoDao
	{
		protected MobileLocationInfoSettings Dao { get; set; }

		public MobileLocationInfoDao()
		{
			this.Dao = SettingsStorage.Stored<MobileLocationInfoSettings>() ? SettingsStorage.Load<MobileLocationInfoSettings>() : SettingsStorage.Create<MobileLocationInfoSettings>();
		}

		private List<MobileLocationInfo> MobileLocationInfos() => this.Dao.MobileLocationInfos;

		[CanBeNull]
		public MobileLocationInfo GetOrNull(MobileLocation mobileLocation)
		{
			// SingleOrDefault throws if two records share the location id. CreateOrUpdate replaces
			// the existing record instead of appending, which keeps it at one.
			var iV2Location = this.MobileLocationInfos().SingleOrDefault(info => info.MobileLocationId == mobileLocation.Id);
			if(iV2Location == null)return null;
			iV2Location.MobileLocation = mobileLocation;
			return iV2Location;
		}

		public void CreateOrUpdate([NotNull] MobileLocationInfo info)
		{
			// Matching is by location id, not by the info's Id, so a new info for the same
			// location replaces the old one. info.MobileLocation must be non-null here.
			var old = GetOrNull(info.MobileLocation);
			if(old == null)
			{
				Log.MobileLocation.Info("adding new mobileLocationInfo with id : {0}  mobileLocationInfoName: {1}", info.Id, info.DisplayName);
			}
			if(old != null && this.MobileLocationInfos().Remove(old))
			{
				Log.MobileLocation.Info("update mobileLocationInfo with id : {0}  mobileLocationInfoName: {1}", old.Id, old.DisplayName);
			}
			this.MobileLocationInfos().Add(info);
			SettingsStorage.Save(this.Dao);
			Log.MobileLocation.Info("stored mobileLocationInfo with id : {0}  mobileLocationInfoName: {1}", info.Id, info.DisplayName);
		}

		public void Clear(MobileLocation mobileLocation)
		{
			var info = GetOrNull(mobileLocation);
			// When no record matches, info is null, List.Remove returns false and the unchanged
			// list is still saved.
			this.MobileLocationInfos().Remove(info);
			SettingsStorage.Save(this.Dao);
		}

		protected class MobileLocationInfoSettings : ISettings, IResettable
		{
			[JsonProperty("mobileLocationInfos")]
			public List<MobileLocationInfo> MobileLocationInfos { get; set; } = new List<MobileLocationInfo>();
			public void Reset() => this.MobileLocationInfos.Clear();
			public string Id => "Rentevia.Core.MobileLocation.IV2LocationInfoSettings";
			public bool Encrypted => true;
		}
	}
}
