/*
 * Holds a display name and a storage authenticator for a mobile location, serialized to JSON with
 * snake_case keys. The location object itself is not serialized; only its id is written, as
 * mobile_location_fk.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Core.Location
{
	public class MobileLocationInfo
	{
		private MobileLocation mobileLocation;
		private string id;
		private string mobileLocationId;
		private string displayName;
		private IStorageAuthenticator authenticator;

		public MobileLocationInfo(MobileLocation mobileLocation, string displayName, IStorageAuthenticator authenticator)
		{
			// Each new instance gets a fresh random GUID string as its id.
			this.Id = System.Guid.NewGuid().ToString();
			this.MobileLocation = mobileLocation;
			this.DisplayName = displayName;
			this.Authenticator = authenticator;
		}

		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		[JsonProperty(PropertyName = "mobile_location_fk")]
		public string MobileLocationId
		{
			get { return mobileLocationId; }
			set { mobileLocationId = value; }
		}

		[JsonIgnore]
		public MobileLocation MobileLocation
		{
			get { return mobileLocation; }
			set
			{
				this.mobileLocation = value;
				// Setting the location keeps the foreign key in step with it; a null location
				// stores an empty string rather than null.
				this.MobileLocationId = this.mobileLocation?.Id ?? string.Empty;
			}
		}

		[JsonProperty(PropertyName = "display_name")]
		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}


		[JsonProperty(PropertyName = "authenticator")]
		public IStorageAuthenticator Authenticator
		{
			get { return authenticator; }
			// The setter is private, so code outside the class cannot replace the authenticator
			// after the constructor sets it.
			private set { authenticator = value; }
		}
	}
}
