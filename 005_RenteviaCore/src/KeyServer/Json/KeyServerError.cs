/*
 * Turns a key server error response, already parsed into a dictionary, into an error code, a
 * description and optional extra details. It accepts two layouts: a list under "errors", or flat
 * "error" fields.
 */
namespace Rentevia.Core.KeyServer.Json
{
    using System.Collections.Generic;
    using Fenvivia.Common;

    public class KeyServerError
    {
        public const string ERROR_JSON_KEY = "error";
        public const string ERRORS_JSON_KEY = "errors";
        public const string ERROR_DESCRIPTION_JSON_KEY = "error_description";
        public const string MESSAGE_JSON_KEY = "message";
        public const string ADDITIONAL_INFORMATION_JSON_KEY = "additional_information";
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string error;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dictionary<string, object> additionalInformation;

        public KeyServerError(Dictionary<string, object> dictionary)
        {
            // The presence of the key alone decides the layout, even if its value is null. In this
            // branch only Description is set, and Error and AdditionalInformation stay null.
            if (dictionary.ContainsKey(KeyServerError.ERRORS_JSON_KEY))
            {
                // Only the first entry of the list is read. An empty list throws
                // ArgumentOutOfRangeException, and a null value throws NullReferenceException.
                Dictionary<string, object> dictionaryErrors = (Dictionary<string, object>) ((List<object>) dictionary[KeyServerError.ERRORS_JSON_KEY])[0];
                // This is read with the indexer, not Get, so an entry without that key throws
                // KeyNotFoundException.
                Description = (string) dictionaryErrors[p.es(1621399282)];
            }
            else
            {
                Error = (string) dictionary.Get(KeyServerError.ERROR_JSON_KEY);
                Description = (string) dictionary.Get(KeyServerError.ERROR_DESCRIPTION_JSON_KEY);
                // When present, this must be a JSON object parsed as Dictionary<string, object>;
                // any other type makes the cast throw.
                AdditionalInformation = (Dictionary<string, object>) dictionary.Get(KeyServerError.ADDITIONAL_INFORMATION_JSON_KEY);
            }
        }

        public string Error
        {
            get
            {
                return error;
            }

            set
            {
                error = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }

        public Dictionary<string, object> AdditionalInformation
        {
            get
            {
                return additionalInformation;
            }

            set
            {
                additionalInformation = value;
            }
        }
    }
}
