/*
 * Holds key/value policy pairs and builds a list of them from a dynamic JSON array, such as the
 * "policies" member of a license.
 */
namespace Rentevia.KeyServer
{
    using Rentevia.Core.IKeyServer;
    using System.Collections.Generic;

    public class KeyServerPolicy : IKeyServerPolicy
    {
        public KeyServerPolicy(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Reads the key and value members of each item through dynamic access and wraps them in a
        /// new policy, keeping input order; a null input gives an empty list rather than null.
        /// </summary>
        public static List<IKeyServerPolicy> ParseKeyServerPolicies(dynamic result)
        {
            var policies = new List<IKeyServerPolicy>();

            if (result == null)
            {
                return policies;
            }

            foreach (var policy in result)
            {
                // Assigning the dynamic member to a string variable makes the runtime convert the
                // JSON value to string here.
                string key = policy.key;
                string value = policy.value;
                policies.Add(new KeyServerPolicy(key, value));
            }

            return policies;
        }
    }
}
