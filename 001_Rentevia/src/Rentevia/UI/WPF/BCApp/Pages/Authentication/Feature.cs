/*
 * Holds the title, description and optional icon of one feature entry. The icon is looked up by
 * resource name as a UIElement in the running application's resources; if no such resource exists,
 * Icon stays null and a warning is logged.
 */
using System.Windows;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.BCApp.Pages.Authentication
{
	class Feature
	{
		public const string AllDevices = "AllDevices";
		public const string KeyExport = "KeyExport";
		public const string NoSync = "NoSync";
		public const string SwitchAnytime = "SwitchAnytime";
		public const string NoPermissionManagement = "NoPermissionManagement";
		public const string PermissionManagement = "PermissionManagement";

		public Feature(string title, string description, [CanBeNull] string resourceName = null)
		{
			Title = title;
			Description = description;

			// Without a resource name, the icon stays null and nothing is logged.
			if (resourceName == null)
			{
				return;
			}

			Icon = Application.Current.TryFindResource(resourceName) as UIElement;
			if (Icon == null)
			{
				Log.UI.Warn($"[SelectAccountTypePage] - cannot find Resource \"{resourceName}\".");
			}
		}

		public UIElement Icon { get; }
		public string Title { get; }
		public string Description { get; }
	}
}
