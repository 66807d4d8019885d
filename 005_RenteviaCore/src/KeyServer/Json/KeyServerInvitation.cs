/*
 * Carries the e-mail address of a person being invited and writes it as the only field of the
 * dictionary sent to the key server.
 */
namespace Rentevia.Core.KeyServer.Json
{
    using System.Collections.Generic;
    using Fenvivia.Common;

    public class KeyServerInvitation : KeyServerBaseItem
    {
        public const string EMAIL_JSON_KEY = "email";
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string emailAddress;

        /// <summary>
        /// This uses the base's parameterless constructor, so Id, Href and the reference id stay
        /// unset and Expanded stays false.
        /// </summary>
        public KeyServerInvitation(string email)
        {
            Email = email;
        }

        public string Email
        {
            get
            {
                return emailAddress;
            }

            set
            {
                emailAddress = value;
            }
        }

        public override Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer)
        {
            // localKeyServer is not consulted, so both forms are the same.
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary[KeyServerInvitation.EMAIL_JSON_KEY] = Email;
            Dictionary<string, object> cleanedDictionary = dictionary.RemoveNullRecursive() as Dictionary<string, object>;
            return cleanedDictionary;
        }
    }
}
