/*
 * Packs an item id and a drive id into one string by JSON-serializing the value tuple, and unpacks
 * such a string back into the same pair.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.Microsoft
{
    public static class GraphIdExtensions
    {
        public static string ToId(this (string itemId, string driveId) value)
        {
            // Tuple element names are not kept at run time, so the JSON holds positional Item1 and
            // Item2 keys; ToItemId relies on the same itemId-then-driveId order.
            return JsonConvert.SerializeObject(value);
        }

        public static (string itemId, string driveId) ToItemId(this string id)
        {
            return JsonConvert.DeserializeObject<(string itemId, string driveId)>(id);
        }
    }
}
