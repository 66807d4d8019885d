/*
 * Links a MobileLocation to a display name and an authenticator under its own Id, which the
 * constructor sets to a new GUID string.
 */
using Rentevia.Core.Annotations;
using Newtonsoft.Json;
using Fenvivia.Common.Storage.Declaration;
using System;

namespace Rentevia.Core.Location
{
	public class MobileLocationInfo
	{
		private MobileLocation _mobileLocation;

		public MobileLocationInfo(MobileLocation mobileLocation, string displayName, IStorageAuthenticator authenticator)
		{
			this.Id = Guid.NewGuid().ToString();
			this.MobileLocation = mobileLocation;
			this.DisplayName = displayName;
			SetAuthenticator(authenticator);
		}

		public string Id { get; set; }

		[JsonProperty("mobile_location_fk")]
		public string MobileLocationId { get; set; }
		/// <summary>
		/// Not serialized: only MobileLocationId is stored, so after loading this stays null until
		/// it is assigned again. Assigning null stores an empty id.
		/// </summary>
		[JsonIgnore]
		public MobileLocation MobileLocation
		{
			get
			{
				var m = this._mobileLocation;
				return m;
			}
			set
			{
				this._mobileLocation = value;
				this.MobileLocationId = this._mobileLocation?.Id ?? string.Empty;
			}
		}
		[JsonProperty("display_name")]
		public string DisplayName { get; set; }
		[JsonProperty("authenticator")]
		public IStorageAuthenticator Authenticator { get; private set; }
		private void SetAuthenticator(IStorageAuthenticator s) => this.Authenticator = s;
	}
}
