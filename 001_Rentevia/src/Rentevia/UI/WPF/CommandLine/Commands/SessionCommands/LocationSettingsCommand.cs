/*
 * When the List option is set, prints every stored desktop location as a pipe-separated row under
 * an id|name|path|enabled header; otherwise it prints nothing.
 */
using System;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class LocationSettingsCommand : ListableSettingsCommand<LocationOptions>
    {
        public LocationSettingsCommand()
        {
            this.IsCommand("location", "get/set rentevia locations", false);
            this.RequiresSubLevelArguments();
        }

        public override void RunCommand(string[] remainingArguments, LocationOptions options)
        {
            if (options.List)
            {
                this.ListLocations();
            }
        }

        private void ListLocations()
        {
            // The header and the row format each have four pipe-separated columns, and Add fills
            // them in order.
            ListBuilder listBuilder = new ListBuilder("id|name|path|enabled", "{0}|{1}|{2}|{3}");
            var storedLocations = DesktopLocationManager.Instance.StoredDesktopLocations;

            foreach (var desktopLocation in storedLocations)
            {
                // The id column receives the provider's display name, or the localized unknown
                // text when a location has no provider. All stored locations are listed, not only
                // the valid ones.
                listBuilder.Add(desktopLocation.Provider?.GetDisplayName() ?? LocalizedStrings.DEFAULT_INFO_UNKNOWN, desktopLocation.DisplayName, desktopLocation.Path, desktopLocation.Enabled);
            }

            Console.WriteLine(listBuilder.Evaluate());
        }
    }
}
