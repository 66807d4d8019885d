/*
 * Extension helpers that test, set and clear several FileAttributes flags at once.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.IO;

internal static class FileAttributeExtensions
{
    /// <summary>
    /// Returns true only when all bits of every flag are present, and true for an empty array; for
    /// example, ReadOnly|Hidden tested with [Hidden] gives true.
    /// </summary>
    internal static bool HasAllFlags(this FileAttributes attributes,
        FileAttributes[] flags)
    {
        var result = true;
        foreach (var flag in flags)
            result = result && (attributes & flag) == flag;
        return result;
    }

    internal static FileAttributes WithFlags(this FileAttributes attributes,
        FileAttributes[] flags)
    {
        // The array overloads copy to a list and hand off to the list versions.
        return WithFlags(attributes, flags.ToList());
    }

    internal static FileAttributes WithFlags(this FileAttributes attributes,
        List<FileAttributes> flags)
    {
        foreach (var flag in flags)
            attributes |= flag;
        return attributes;
    }

    internal static FileAttributes WithoutFlags(this FileAttributes attributes,
        FileAttributes[] flags)
    {
        return WithoutFlags(attributes, flags.ToList());
    }

    internal static FileAttributes WithoutFlags(this FileAttributes attributes,
        List<FileAttributes> flags)
    {
        // Clears each flag's bits; a flag that is not present leaves the value unchanged.
        foreach (var flag in flags)
            attributes &= ~flag;
        return attributes;
    }
}
