/*
 * Maps a location policy to and from JSON with Newtonsoft: a list under "locations" whose entries
 * each hold optional strings keyed "windows", "macosx", "desktop", "mobile" and "all".
 */
namespace Rentevia.Core.UserManagement.Domain.Json
{
	using System.Collections.Generic;

	using Newtonsoft.Json;

	public class LocationPolicy
	{
		/// <summary>
		/// Starting with an empty list lets code read Locations without a null check on a new
		/// instance or when the JSON lacks "locations".
		/// </summary>
		public LocationPolicy()
		{
			this.Locations = new List<LocationPolicyEntry>();
		}

		[JsonProperty("locations")]
		public List<LocationPolicyEntry> Locations
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Any key missing from the JSON leaves its property null.
	/// </summary>
	public class LocationPolicyEntry
	{
		public LocationPolicyEntry()
		{
		}

		[JsonProperty("windows")]
		public string Windows
		{
			get;
			set;
		}

		[JsonProperty("macosx")]
		public string MacOsx
		{
			get;
			set;
		}

		[JsonProperty("desktop")]
		public string Desktop
		{
			get;
			set;
		}

		[JsonProperty("mobile")]
		public string Mobile
		{
			get;
			set;
		}

		[JsonProperty("all")]
		public string All
		{
			get;
			set;
		}
	}
}
