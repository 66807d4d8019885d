/*
 * Extension helpers that test, set and clear bit flags on FileAttributes values; the params
 * overloads turn their arrays into lists and pass them to the list overloads.
 */
using Fenvivia.Common.IO;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Provides extension methods for file attributes.
/// </summary>
static class FileAttributeExtensions
{
    /// <summary>
    /// True only when every bit of every listed attribute is present; an empty set yields true, and
    /// so does a zero-valued attribute.
    /// </summary>
    internal static bool Contains(this FileAttributes attributes, params FileAttributes[] set)
    {
        var contains = true;
        foreach (var attribute in set)
            contains = contains && (int)(attributes & attribute) == (int)attribute;

        return contains;
    }
    internal static FileAttributes SetFlags(this FileAttributes attributes, params FileAttributes[] set)
    {
        var attribute = Add(attributes, set.ToList());
        return attribute;
    }
    internal static FileAttributes Add(this FileAttributes attributes, List<FileAttributes> set)
    {
        foreach (var flag in set)
        {
            attributes |= flag;
        }

        return attributes;
    }
    internal static FileAttributes Remove(this FileAttributes attributes, params FileAttributes[] set)
    {
        var attribute = Remove(attributes, set.ToList());
        return attribute;
    }
    /// <summary>
    /// Clears each listed flag in turn; flags that are not set are left unchanged.
    /// </summary>
    internal static FileAttributes Remove(this FileAttributes attributes, List<FileAttributes> set)
    {
        foreach (var flag in set)
        {
            attributes &= ~flag;
        }

        return attributes;
    }

}
