/*
 * Null-checked list helpers: both throw ArgumentNullException on a null list, and an empty list
 * yields default(T) or false rather than an exception.
 */
using System;
using System.Collections.Generic;

internal static class ListHelpers
{
    internal static T FirstElementOrDefault<T>(List<T> list)
    {
        if (list == null) throw new ArgumentNullException();
        return list.Count > 0 ? list[0] : default(T);
    }

    internal static bool HasElements<T>(List<T> list)
    {
        if (list == null) throw new ArgumentNullException();
        return list.Count != 0;
    }
}
