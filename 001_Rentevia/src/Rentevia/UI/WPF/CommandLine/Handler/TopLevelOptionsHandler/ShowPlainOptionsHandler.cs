/*
 * Handles the top-level --show-plain, --show-encrypted, --show-drive and --open-provider-location
 * switches. Execute checks them in that order and runs only the first that is set, returning
 * NotParsed if none is set or if the options are not an Options. Each path argument arrives as
 * Base64 of UTF-8 text and is decoded first. Plain paths come from FileSystemService.GetPlainPath,
 * and encrypted ones from a volume's virtual path prefixed with the configured drive letter; each
 * path is then shown by starting explorer.exe with the path in quotes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Rentevia.Common;

namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
    class ShowPlainOptionsHandler : AbstractTopLevelOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, IOptions options)
        {
            var optionsOrNull = options as Options;
            if (optionsOrNull == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            // These options share MutExSet1, so normally at most one is set; if several are, this
            // order decides which one runs.
            if (optionsOrNull.ShowPlain != null)
            {
                return ExecuteShowPlain(app, optionsOrNull.ShowPlain);
            }

            if (optionsOrNull.ShowEncrypted != null)
            {
                return ExecuteShowEncrypted(app, optionsOrNull.ShowEncrypted);
            }

            if (optionsOrNull.ShowDrive)
            {
                return ExecuteShowDrive(app);
            }

            if (optionsOrNull.OpenProviderLocation != null)
            {
                return ExecuteOpenProviderLocation(app, optionsOrNull.OpenProviderLocation);
            }

            return new ParsingResult(OpStatus.NotParsed);
        }

        private ParsingResult ExecuteShowPlain(RenteviaApp app, string file)
        {
            file = Encoding.UTF8.GetString(Convert.FromBase64String(file));

            var path = app.Rentevia.FileSystemService.GetPlainPath(file);

            Process.Start(new ProcessStartInfo("explorer.exe")
            {
                WindowStyle = ProcessWindowStyle.Normal,
                Arguments = "/select, \"" + path + "\""
            });

            return new ParsingResult(OpStatus.OpSucceeded);
        }

        private ParsingResult ExecuteShowEncrypted(RenteviaApp app, string file)
        {
            file = Encoding.UTF8.GetString(Convert.FromBase64String(file));

            try
            {
                var driveLetter = app.Rentevia.Core.RenteviaSettings.VolumeSettings.DriveLetter;
                var volume = app.Rentevia.FileSystemService.CreateVolume();
                var path = volume.GetVirtualPath(file);
                path = driveLetter + path;

                Process.Start(new ProcessStartInfo("explorer.exe")
                {
                    WindowStyle = ProcessWindowStyle.Normal,
                    Arguments = "/select, \"" + path + "\""
                });
            }
            catch (FileNotFoundException)
            {
                // Only a FileNotFoundException from creating the volume, mapping the path or
                // starting Explorer becomes OpFailed; other exceptions, including bad Base64
                // decoded above the try, leave this method.
                return new ParsingResult(OpStatus.OpFailed);
            }

            return new ParsingResult(OpStatus.OpSucceeded);
        }

        /// <summary>
        /// Delegates to app.OpenDriveOrActivateLoginWindow and always reports success.
        /// </summary>
        private ParsingResult ExecuteShowDrive(RenteviaApp app)
        {
            var driveLetter = app.Rentevia.Core.RenteviaSettings.VolumeSettings.DriveLetter;

            app.OpenDriveOrActivateLoginWindow();

            return new ParsingResult(OpStatus.OpSucceeded);
        }

        private ParsingResult ExecuteOpenProviderLocation(RenteviaApp app, string location)
        {
            location = Encoding.UTF8.GetString(Convert.FromBase64String(location));

            var path = app.Rentevia.FileSystemService.GetPlainPath(location);

            // Explorer gets /select, which highlights the item inside its parent folder, when
            // EnvironmentUtils.IsVista is true, and otherwise /root, which opens the path as the
            // root.
            var arguments = EnvironmentUtils.IsVista
                ? "/select, \"" + path + "\""
                : "/root, \"" + path + "\"";

            Process.Start(new ProcessStartInfo("explorer.exe")
            {
                WindowStyle = ProcessWindowStyle.Normal,
                Arguments = arguments
            });

            return new ParsingResult(OpStatus.OpSucceeded);
        }
    }
}
