/*
 * Returns one of the strings given at construction, picked through the GetRandomEntry extension on
 * each call.
 */
using System.Collections.Generic;
using Rentevia.Common.Extensions;

namespace Rentevia.Common.Testing
{
    public class Randomizer
    {
        private readonly List<string> keys;

        public Randomizer(params string[] args)
        {
            keys = new List<string>(args);
        }

        public string GetRandom()
        {
            return keys.GetRandomEntry();
        }
    }
}
