using System;
using System.ComponentModel;
using Fenvivia.Common.IO;
using Fenvivia.Common.Assertions;
using Fenvivia.Common.Helpers;
using static Rentevia.Assets.Strings.SecStrings;
using static Fenvivia.Common.Logging.Log;

namespace Fenvivia.Common
{
    public static class Launcher
    {
        /// <summary>
        /// The platform's launcher, set at program start.
        /// </summary>
        public static AbstractLauncher Implementation { get; set; }

        /// <summary>
        /// Opens the specified request in the user's default browser.
        /// </summary>
        /// <param name="uri">Request</param>
        /// <exception cref="BrowserNotFoundException">
        /// No browser could be found to resolve <paramref name="uri" />.
        /// </exception>
        public static void LaunchWebsite(string uri)
        {
            try
            {
                // The string goes to the shell, which picks the handler from the URI scheme.
                Implementation.LaunchWebsite(uri);
            }
            catch (Exception exception)
            {
                var winEx = exception as Win32Exception;
                if (winEx != null)
                {
                    // ErrorCode is the HRESULT inherited from ExternalException, not
                    // NativeErrorCode. Only this code becomes BrowserNotFoundException; every
                    // other failure, Win32 or not, is rethrown through Assert.Exception.
                    if (winEx.ErrorCode == unchecked((int) 0x80004005))
                    {
                        throw new BrowserNotFoundException(string.Format(EnvironmentUtils.CurrentCulture, MSG_CouldNotStartBrowserWithCommandX, uri), exception);
                    }
                }
                throw Assert.Exception(exception, Browser);
            }
        }
    }
}
