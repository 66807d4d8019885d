/*
 * Marker exception carrying no data; its type alone signals that an item needs future handling.
 */
using System;

namespace Fenvivia.Common.Storage.BulkOperation
{
    public class RequiresFutureHandling : Exception
    {
        public RequiresFutureHandling()
        {
        }
    }
}
