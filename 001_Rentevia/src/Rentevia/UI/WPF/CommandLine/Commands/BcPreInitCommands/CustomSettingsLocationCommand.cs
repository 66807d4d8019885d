/*
 * Handles the custom-settings-path command, which either prints the current settings directory or
 * stores a new settings base path in the registry. The constructor registers the options that fill
 * CustomSettingsLocationOptions. RunCommand then picks one target path and saves it through
 * SettingsHelper. On success it saves the default settings and desktop locations and reports the
 * resulting directory. A failed registry save ends the run with an error exit code.
 */
using System;
using System.Collections.Generic;
using Rentevia.Core;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using static Rentevia.UI.WPF.Messaging.Signals;
using Fenvivia.Common;
using Fenvivia.Common.Net4.Helpers;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcPreInitCommands
{
    /// <summary>
    /// Flags and path taken from the command-line options; RunCommand chooses among them by a fixed
    /// order of precedence.
    /// </summary>
    public class CustomSettingsLocationOptions: IOptions
    {
        public bool Roaming { get; set; }
        public string CustomPath { get; set; }
        public bool SetDefault { get; set; }
        public bool List { get; set; }
    }

    public class CustomSettingsLocationCommand : AbstractCommand<CustomSettingsLocationOptions>, IBcInitializedCommand, ILoggableCommand
    {
        public CustomSettingsLocationCommand()
        {
            IsCommand("custom-settings-path", "For changes of the default settings location.");
            HasOption("r|roaming", "use the roaming app data folder", s => CommandOptions.Roaming = true);
            HasOption("p|path=", "a custom path to the settings base folder (alternatively to option r|roaming)", s => CommandOptions.CustomPath = s);
            HasOption("set-default", "resets the custom settings path to the default location (local app data)", s => CommandOptions.SetDefault = true);
            HasOption("s|show", "shows the current settings path", s => CommandOptions.List = true);
            RequiresSubLevelArguments();

            QuitRenteviaAfterFirstInstanceCommandRun();
        }

        public override void RunCommand(String[] remainingArguments, CustomSettingsLocationOptions options)
        {
            var settingsPath = String.Empty;

            // Showing the path wins over every other option: nothing else is read and nothing is
            // saved.
            if (options.List)
            {
                Console.WriteLine(String.Format("Current settings path: \"{0}\"", SettingsHelper.RenteviaSettingsDirectoryPath));
                return;
            }

            if (options.Roaming)
            {
                settingsPath = SettingsHelper.DefaultSettingsRoamingPath;
            }

            // A custom path replaces the roaming choice when both are given. A value such as
            // %APPDATA% is looked up as the variable APPDATA; if that variable is unset, the text
            // with its percent signs is kept as it is.
            if (!string.IsNullOrWhiteSpace(options.CustomPath))
            {
                settingsPath = options.CustomPath;
                if (settingsPath.SurroundedWith("%"))
                {
                    settingsPath = Environment.GetEnvironmentVariable(settingsPath.Trim('%')) ?? settingsPath;
                }
            }

            // Checked last, so set-default overrides both roaming and a custom path.
            if (options.SetDefault)
            {
                settingsPath = SettingsHelper.DefaultSettingsPath;
            }

            var result = SettingsHelper.TrySaveSettingsPathInRegistry(settingsPath);
            if (result == false)
            {
                LogCLIError("Saving CustomSettings failed.", "Saving custom settings path failed! Check if the path is correct and you have access rights to Windows registry.");
                ExitCode = ExitCode.UNKNOWN_ERROR;
                return;
            }

            // Reached only when the registry save succeeded; both singletons then save their data.
            DefaultRenteviaSettings.Instance.SaveAll();
            DesktopLocationManager.Instance.SaveAll();

            Console.WriteLine(String.Format("Successfully changed settings path to \"{0}\".", SettingsHelper.RenteviaSettingsDirectoryPath));
        }
    }
}
