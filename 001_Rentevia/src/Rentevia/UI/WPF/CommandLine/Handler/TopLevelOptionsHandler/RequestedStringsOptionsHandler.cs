/*
 * Answers a --strings request with localized strings. Each requested id arrives as Base64-encoded
 * UTF-8, is decoded and looked up in SecStrings for the culture in the app settings, and its
 * translation is Base64-encoded in turn; a missing entry gives an empty string. The result text
 * joins pairs as encodedId:encodedTranslation with commas, so ids A and B give "A:TA,B:TB". A
 * first element of "all" replaces the request with every id in AllStringsIdList. Options without
 * RequestedStrings give NotParsed, and any exception, such as invalid Base64 or an empty list,
 * becomes ErrorToResult's result.
 */
using System;
using System.Resources;
using Rentevia.Core.Assets.Strings;

namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
    class RequestedStringsOptionsHandler : AbstractTopLevelOptionsHandler
    {
        /// <summary>
        /// The order here sets the output order in "all" mode; these ids are plain text and get
        /// encoded before the loop, so they follow the same decode path as ids from a caller.
        /// </summary>
        private static readonly string[] AllStringsIdList =
        {
            "LAB_Rentevia",
            "LAB_Decrypt",
            "LAB_Encrypt",
            "LAB_Settings",
            "LAB_ManagePermissions",
            "LAB_ShowPlaintextFileInX",
            "LAB_ShowPlaintextFolderInX",
            "LAB_OpenRentevia",
            "LAB_EncryptWithBC",
            "LAB_SendToX",
            "LAB_ShowInBC",
            "LAB_Location",
            "LAB_ShowFolderInX",
            "LAB_ShowFileInX",
            "LAB_ShowPlaintextLocation",
            "LAB_EnableFilenameEncryption",
            "LAB_DisableFilenameEncryption"
        };

        public override ParsingResult Execute(RenteviaApp app, IOptions options)
        {
            var requestedStrings = options as Options;
            if (requestedStrings?.RequestedStrings == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            try
            {
                string optionsString = null;

                var rm = SecStrings.ResourceManager;
                var ci = RenteviaApp.Instance.Rentevia.Core.RenteviaSettings.ApplicationSettings.Culture;

                if (requestedStrings.RequestedStrings[0].Equals("all"))
                {
                    // This overwrites the list on the caller's Options object, not a local copy.
                    requestedStrings.RequestedStrings = new string[AllStringsIdList.Length];
                    int count = 0;
                    foreach (var allStringsId in AllStringsIdList)
                    {
                        requestedStrings.RequestedStrings[count++] = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(allStringsId));
                    }
                }

                foreach (var requestedString in requestedStrings.RequestedStrings)
                {
                    var plainRequestedStr = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(requestedString));
                    var plainTranslation = rm.GetString(plainRequestedStr, ci);
                    
                    var translation = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(plainTranslation ?? string.Empty));

                    // Concatenating onto null gives just the pair, so the first entry has no
                    // leading comma.
                    optionsString = optionsString == null
                        ? optionsString + requestedString + ":" + translation
                        : optionsString + "," + requestedString + ":" + translation;
                }

                return new ParsingResult(OpStatus.OpSucceeded, optionsString);
            }
            catch (Exception e)
            {
                return ErrorToResult(e);
            }
        }
    }
}
