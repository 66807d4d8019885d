/*
 * Ensures that the current user's FEATURE_BROWSER_EMULATION registry key holds a DWORD named after
 * this AppDomain's friendly name with the value 8888. It first reads the key and returns if the
 * value already matches, and otherwise creates or opens the key for writing and sets the value. A
 * SecurityException shows a warning asking the user to act, and the whole check repeats only while
 * that dialog returns true; any other exception is logged and ends the attempt.
 */
using System;
using System.Linq;
using System.Security;
using Rentevia.Core;
using Rentevia.Assets.Strings;
using Rentevia.UI.WPF.Views.Common;
using Microsoft.Win32;
using Ookii.Dialogs.Wpf;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.Helper
{
    public class WebBrowserHelper
    {
        private const string Subkey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        private const int CompatibilityMode = 8888;

        public static void CheckAndSetCompatibility()
        {
            // Only the SecurityException path changes repeat and uses continue, and every other
            // path ends at a break.
            var repeat = true;

            do
            {
                try {
                    Log.PublicLink.Info("{0} - Checking compatibility entry in registry. Trying to get read access to registry key", typeof(WebBrowserHelper).Name, Subkey);
                    // The key is opened read-only here, and if it does not exist OpenSubKey
                    // returns null, so the code falls through to the write path.
                    var key = Registry.CurrentUser.OpenSubKey(Subkey, false);
                    var exeName = AppDomain.CurrentDomain.FriendlyName;

                    // GetValue returns a boxed int only for a DWORD, so a value stored as the
                    // string "8888" fails this check and gets rewritten.
                    if (key != null && key.GetValueNames().Contains(exeName) && CompatibilityMode.Equals(key.GetValue(exeName))) {
                        Log.PublicLink.Info("{0} - Compatibility entry is already set - return", typeof(WebBrowserHelper).Name, Subkey);
                        break;
                    }

                    // try to create key and write value
                    Log.PublicLink.Info("{0} - Compatibity entry not set in registry. Trying to get read/write access to registry key", typeof(WebBrowserHelper).Name, Subkey);
                    // CreateSubKey opens the key for writing if it exists and creates it
                    // otherwise.
                    var wKey = Registry.CurrentUser.CreateSubKey(Subkey);

                    // A null result is turned into a SecurityException so it takes the same retry
                    // path as a denied write.
                    if (wKey == null)
                    {
                        throw new SecurityException();
                    }

                    Log.PublicLink.InfoWithData(
                        "{0} - Adding entry to registry", typeof(WebBrowserHelper).Name,
                        new
                        {
                            subkeyName = wKey.Name,
                            exeName,
                            compatibilityMode = CompatibilityMode,
                            keyKind = RegistryValueKind.DWord.ToString()
                        });

                    // SetValue replaces any existing value under this name, including one of a
                    // different kind.
                    wKey.SetValue(exeName, CompatibilityMode, RegistryValueKind.DWord);
                }
                catch (SecurityException d) {
                    Log.PublicLink.Error("{0} - Failed to check Compatibility - retry", typeof(WebBrowserHelper).Name);
                    Log.PublicLink.Error(d);

                    repeat = MessageWindow.ShowWarning(
                        string.Format("{0}\n\n{1}",
                            SecStrings.MSG_BCNeedsTempAccessToWindowsRegistryToImproveBrowserCompatibility,
                            SecStrings.MSG_AntiMalwareInstalledPreventingBCFromAlteringRegistry),
                        SecStrings.LAB_ActionRequired,
                        SecStrings.MSG_TempDisableAntiMalwareClickOkAfterwardsCanEnableAntiMalware);

                    // In a do-while, continue jumps to the while (repeat) test, so a false result
                    // from the warning ends the loop and true runs the read and write again.
                    Log.PublicLink.Info("{0} - retrying", typeof (WebBrowserHelper).Name);

                    // let user repeat process (e.g. CheckAndSetCompatibility()) until user gets non-anti-malware prevented access to registry
                    continue;
                }
                catch (Exception e){
                    // Other failures are only logged and fall through to the break, with no retry.
                    Log.PublicLink.Error("{0} - Failed to check Compatibility. (unknown exception)", typeof(WebBrowserHelper).Name);
                    Log.PublicLink.Error(e);
                }

                // This break ends the loop after a successful write or an unexpected error.
                break;
            } while (repeat);
        }
    }
}
