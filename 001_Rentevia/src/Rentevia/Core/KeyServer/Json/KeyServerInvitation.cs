/*
 * Represents an invitation to one email address and serialises it to a dictionary holding only the
 * email entry.
 */
using System.Collections.Generic;
using Fenvivia.Common;


namespace Rentevia.Core.KeyServer.Json
{
    public class KeyServerInvitation : KeyServerBaseItem
    {
        public string Email { get; set; }

        public const string EMAIL_JSON_KEY = "email";

        public KeyServerInvitation(string email)
        {
            Email = email;
        }

        public override Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer)
        {
            // The as-cast yields null instead of throwing if RemoveNullRecursive returns something
            // other than a dictionary.
            return new Dictionary<string, object>
            {
                ["email"] = Email,

            }.RemoveNullRecursive() as Dictionary<string, object>;
        }
    }
}
