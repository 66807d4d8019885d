/*
 * Parses JSON into nested dictionaries and lists, then replaces each dictionary it reaches that
 * carries a "$id" entry with the dictionary registered under that id. ReadDictionary runs the base
 * parser first. InstancesFromDictionary then walks the whole tree to build an id-to-dictionary
 * map. Finally the two-argument ResolveReferencesFromDictionary walks the tree again and writes
 * resolved values back into dictionaries and lists in place. The map is finished before any
 * rewriting starts, so a lookup can find an id declared anywhere in the document.
 */
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.KeyServer.Json;
using Fenvivia.Common;
using Fenvivia.Common.Serialization;


namespace Rentevia.Core.KeyServer.Api
{
    public class ReferenceAwareJsonParser : JsonParser
    {
        public override Dictionary<string, object> ReadDictionary(string json)
        {
            var dictionary = base.ReadDictionary(json);

            return ResolveReferencesFromDictionary(dictionary);
        }

        private Dictionary<string, object> ResolveReferencesFromDictionary(Dictionary<string, object> dictionary)
        {
            var instances = InstancesFromDictionary(dictionary);

            // The cast holds because a dictionary passed in comes back as itself or as the
            // registered dictionary for its id.
            return (Dictionary<string, object>)ResolveReferencesFromDictionary(dictionary, instances);
        }

        private object ResolveReferencesFromDictionary(object dictionaryOrList, Dictionary<int?, Dictionary<string, object>> instances)
        {
            var dictionary = dictionaryOrList as Dictionary<string, object>;

            if (dictionary != null)
            {
                // This unboxing cast accepts only a boxed int or null; a "$id" parsed as any other
                // numeric type throws here.
                var reference = (int?)dictionary.Get(KeyServerBaseItem.REF_ID_JSON_KEY);

                if (reference.HasValue)
                {
                    // The registered dictionary is returned as is, so the values inside a
                    // dictionary with an id are not walked by this call.
                    return instances[reference];
                }

                // The keys are copied first so that values can be reassigned through the indexer
                // while the loop runs.
                foreach (var key in dictionary.Keys.ToList())
                {
                    var value = dictionary.Get(key);
                    dictionary[key] = ResolveReferencesFromDictionary(value, instances);
                }
            }

            var list = dictionaryOrList as List<object>;

            if (list != null)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    var value = list[i];
                    list[i] = ResolveReferencesFromDictionary(value, instances);
                }
            }

            // Strings, numbers and other leaves come back unchanged; dictionaries and lists come
            // back as the same objects after their in-place edits.
            return dictionaryOrList;
        }

        private Dictionary<int?, Dictionary<string, object>> InstancesFromDictionary(object dictionaryOrList)
        {
            var instances = new Dictionary<int?, Dictionary<string, object>>();

            var dictionary = dictionaryOrList as Dictionary<string, object>;

            if (dictionary != null)
            {
                var instanceReferenceId = (int?)dictionary.Get("$id");

                if (instanceReferenceId.HasValue)
                {
                    instances[instanceReferenceId] = dictionary;
                }

                foreach (var pair in dictionary)
                {
                    var result = InstancesFromDictionary(pair.Value);
                    // Each child's ids are merged into this level's map; SafeToDictionary decides
                    // which entry wins when an id repeats.
                    instances = instances.Concat(result).SafeToDictionary(x => x.Key, x => x.Value, null);
                }
            }

            var list = dictionaryOrList as List<object>;

            if (list != null)
            {
                foreach (var value in list)
                {
                    var result = InstancesFromDictionary(value);
                    instances = instances.Concat(result).SafeToDictionary(x => x.Key, x => x.Value, null);
                }
            }

            return instances;
        }
    }
}
