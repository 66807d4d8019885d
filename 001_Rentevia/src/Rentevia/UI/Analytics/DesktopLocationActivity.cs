/*
 * Counts desktop locations per provider and sends one analytics record for each provider. Track
 * groups the given locations by provider display name, using "None" for locations that are not
 * provider-backed, adds up enabled and disabled ones on that group's record, then hands each
 * record to Activity.TrackChange. The activity name is the provider name with whitespace, hyphens
 * and underscores removed.
 */
using Rentevia.Desktop.Locations;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Rentevia.UI.Analytics
{
	public class DesktopLocationActivity : ActivityData
	{
		#region Constructors

		/// <summary>
		/// Parameterless constructor marked for Json.NET to use when deserializing; it leaves
		/// Provider null.
		/// </summary>
		[Newtonsoft.Json.JsonConstructor]
		protected DesktopLocationActivity() { }

		public DesktopLocationActivity(string provider, int enabledLocations, int disabledLocations)
		{
			// For example, "My-Cloud Drive" becomes "MyCloudDrive" and Name becomes
			// "MyCloudDrive_Desktop_Location"; a null provider makes Regex.Replace throw.
			Provider = Regex.Replace(provider, @"[\s\-_]", String.Empty);
			EnabledLocations = enabledLocations;
			DisabledLocations = disabledLocations;
		}

		#endregion

		#region Public Properties

		[Newtonsoft.Json.JsonProperty("provider")]
		public string Provider { get; set; }

		[Newtonsoft.Json.JsonProperty("enabledLocations")]
		public int EnabledLocations { get; set; }

		[Newtonsoft.Json.JsonProperty("disabledLocations")]
		public int DisabledLocations { get; set; }

		#endregion

		#region implemented abstract members of ActivityData

		public override string Name => Provider + "_Desktop_Location";

		#endregion

		#region Static Methods

		public static void Track(List<IDesktopLocation> desktopLocations)
		{
			try
			{
				var data = new Dictionary<string, DesktopLocationActivity>();

				foreach (var desktopLocation in desktopLocations)
				{
					var provider = desktopLocation.IsProvider ? desktopLocation.Provider.GetDisplayName() : "None";

					// Grouping uses the raw display name, before stripping, so names that differ
					// only in spaces or dashes get separate records with the same Name.
					if (!data.TryGetValue(provider, out DesktopLocationActivity activityData))
					{
						activityData = new DesktopLocationActivity(provider, 0, 0);
						data[provider] = activityData;
					}

					if (desktopLocation.Enabled)
					{
						activityData.EnabledLocations += 1;
					}
					else
					{
						activityData.DisabledLocations += 1;
					}
				}

				foreach (var activity in data.Values)
				{
					Activity.TrackChange(activity);
				}
			}
			catch (Exception exception)
			{
				Log.Analytics.Error("Tracking of desktop locations per provider '... Desktop_Location' failed.", exception);
			}
		}

		#endregion
	}
}
