/*
 * Holds a primary role string and a list of further roles from a JSON reply, each mapped by
 * Newtonsoft.Json through its JsonProperty key.
 */
using Newtonsoft.Json;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class RoleSet
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _primaryRole;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _additionalRoles;

        [JsonProperty("primaryRole")]
        public string PrimaryRole
        {
            get
            {
                return _primaryRole;
            }
            set
            {
                _primaryRole = value;
            }
        }

        /// <summary>
        /// Stays null when "additionalRoles" is missing, while an empty JSON array gives a
        /// zero-length array instead, so callers should allow for both.
        /// </summary>
        [JsonProperty("additionalRoles")]
        public string[] AdditionalRoles
        {
            get
            {
                return _additionalRoles;
            }
            set
            {
                _additionalRoles = value;
            }
        }
    }
}
