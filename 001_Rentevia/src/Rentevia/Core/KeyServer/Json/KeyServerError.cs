/*
 * Reads an error response in one of two shapes. If an "errors" list is present, only the first
 * entry's "message" becomes Description and Error and AdditionalInformation stay null. Otherwise
 * error, error_description and additional_information fill the three properties.
 */
using System.Collections.Generic;
using Fenvivia.Common;

namespace Rentevia.Core.KeyServer.Json
{
    public class KeyServerError
    {
        public string Error { get; set; }
        public string Description { get; set; }
        public Dictionary<string, object> AdditionalInformation { get; set; }
        public const string ERROR_JSON_KEY = "error";
        public const string ERRORS_JSON_KEY = "errors";
        public const string ERROR_DESCRIPTION_JSON_KEY = "error_description";
        public const string MESSAGE_JSON_KEY = "message";
        public const string ADDITIONAL_INFORMATION_JSON_KEY = "additional_information";

        public KeyServerError(Dictionary<string, object> dictionary)
        {
            if (dictionary.ContainsKey("errors"))
            {
                // The code expects a non-empty list of dictionaries: an empty list throws
                // ArgumentOutOfRangeException, and a missing "message" throws KeyNotFoundException
                // on the next line.
                var error = (Dictionary<string, object>)((List<object>)dictionary["errors"])[0];

                Description = (string)error["message"];

                return;
            }

            Error = (string)dictionary.Get("error");
            Description = (string)dictionary.Get("error_description");
            AdditionalInformation = (Dictionary<string, object>)dictionary.Get("additional_information");
        }
    }
}
