/*
 * Returns the string list stored for a Type in the static Keys map; an absent type throws
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace Fenvivia.Common.Helpers
{
    public static class ApiKeys
    {
        public static Dictionary<Type, List<string>> Keys;

        public static List<string> GetKey(Type api)
        {
            var keys = Keys[api];
            return keys;
        }
    }
}
