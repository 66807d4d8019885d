/*
 * Parses JSON into nested dictionaries and lists, then swaps reference placeholders for the
 * objects they point to. ReadDictionary lets the base parser build the tree, BuildIdToObjectMap
 * walks it and collects the dictionaries that carry an Id value, and ResolveReferences walks it
 * again and replaces each dictionary that carries a ReferenceObject value with the mapped
 * dictionary. The tree is changed in place, so one referenced object can end up shared by several
 * positions.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Serialization;

namespace Rentevia.Core.KeyServer.Api
{
    public class ReferenceAwareJsonParser : JsonParser
    {
        public override Dictionary<string, object> ReadDictionary(string json)
        {
            var result = base.ReadDictionary(json);
            var resolvedReferences = ResolveReferences(result);
            return resolvedReferences;
        }

        private Dictionary<string, object> ResolveReferences(Dictionary<string, object> jsonObject)
        {
            var idToObjectMap = BuildIdToObjectMap(jsonObject);
            // The root goes through the same path as any child, and a dictionary always comes back
            // either way, so the cast holds.
            var resolvedJsonObject = (Dictionary<string, object>) ResolveReferences(jsonObject, idToObjectMap);
            return resolvedJsonObject;
        }

        private object ResolveReferences(object value, Dictionary<int?, Dictionary<string, object>> idToObjectMap)
        {
            var dictionaryRepresentation = value as Dictionary<string, object>;
            if (dictionaryRepresentation != null)
            {
                // A non-null ReferenceObject value makes the whole dictionary a placeholder, and
                // its other keys are dropped. For example, if one dictionary has Id 7 and another
                // slot holds a dictionary whose ReferenceObject is 7, both slots hold the same
                // instance afterwards. An id with no mapped object makes the indexer throw
                // KeyNotFoundException.
                var referenceObject = (int?) dictionaryRepresentation.Get(Api.Result.ReferenceObject);

                if (referenceObject != null)
                {
                    // The target is not recursed into here but is resolved where it sits in the
                    // tree, so an object that refers to itself does not loop.
                    return idToObjectMap[referenceObject];
                }

                // ToList snapshots the keys because the loop writes back into the same dictionary.
                foreach (var key in dictionaryRepresentation.Keys.ToList())
                {
                    var child = dictionaryRepresentation.Get(key);
                    dictionaryRepresentation[key] = ResolveReferences(child, idToObjectMap);
                }
            }
            else
            {
                var listRepresentation = value as List<object>;
                if (listRepresentation != null)
                {
                    // List elements are replaced in place by index.
                    for (var i = 0; i < listRepresentation.Count; i++)
                    {
                        var child = listRepresentation[i];
                        listRepresentation[i] = ResolveReferences(child, idToObjectMap);
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Each level builds its own map and merges in the maps of its children. Dictionaries that
        /// have an Id are still searched further, so definitions nested inside other definitions
        /// are found too.
        /// </summary>
        private Dictionary<int?, Dictionary<string, object>> BuildIdToObjectMap(object value)
        {
            var result = new Dictionary<int?, Dictionary<string, object>>();
            var dictionaryRepresentation = value as Dictionary<string, object>;

            if (dictionaryRepresentation != null)
            {
                var id = (int?) dictionaryRepresentation.Get(Api.Result.Id);
                if (id != null)
                {
                    result[id] = dictionaryRepresentation;
                }

                foreach (var keyValuePair in dictionaryRepresentation)
                {
                    var map = BuildIdToObjectMap(keyValuePair.Value);

                    result = result.Concat(map).SafeToDictionary(x => x.Key, x => x.Value);
                }
            }
            else
            {
                var listRepresentation = value as List<object>;
                if (listRepresentation != null)
                {
                    foreach (var child in listRepresentation)
                    {
                        var map = BuildIdToObjectMap(child);
                        result = result.Concat(map).SafeToDictionary(x => x.Key, x => x.Value);
                    }
                }
            }

            return result;
        }
    }
}
