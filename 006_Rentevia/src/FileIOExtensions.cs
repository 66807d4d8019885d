/*
 * Extension methods that test, set and clear bits in a FileAttributes value; the params overloads
 * copy their flags into a list and delegate to the list versions.
 */
using System.Collections.Generic;
using System.Linq;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;

internal static class FileIOExtensions
{
    internal static bool HasAttributes(this FileAttributes attributes, params FileAttributes[] flags)
    {
        // Starts true, so an empty flag list reports true; a flag counts only if all its bits are
        // present, e.g. attributes 0b0101 pass flag 0b0100 but fail 0b0110.
        var result = true;
        foreach (var flag in flags)
        {
            result = result && (attributes & flag) == flag; 
        }
        return result;
    }

    internal static FileAttributes AddAttributes(this FileAttributes attributes, params FileAttributes[] flags) =>
        attributes.AddAttributes(flags.ToList());

    internal static FileAttributes AddAttributes(this FileAttributes attributes, List<FileAttributes> flags)
    {
        foreach (var flag in flags)
        {
            // OR-ing makes repeated flags harmless.
            attributes |= flag;    
        }
        return attributes;
    }

    internal static FileAttributes RemoveAttributes(this FileAttributes attributes, params FileAttributes[] flags) =>
        attributes.RemoveAttributes(flags.ToList());

    internal static FileAttributes RemoveAttributes(this FileAttributes attributes, List<FileAttributes> flags)
    {
        foreach (var flag in flags)
        {
            // Clearing bits that are already unset leaves attributes unchanged.
            attributes &= ~flag;
        }

        return attributes;
    }
}
