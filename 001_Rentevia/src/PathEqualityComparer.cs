/*
 * Path string comparer whose equality is Path.IsEqual.
 */
using System.Collections.Generic;
using Fenvivia.Common.IO;

internal sealed class PathEqualityComparer : IEqualityComparer<string>
{
    public PathEqualityComparer()
    {
    }

    public bool Equals(string x, string y)
    {
        return Path.IsEqual(x, y);
    }

    public int GetHashCode(string obj)
    {
        // Lower-cases the uniform form so that paths differing only in case hash alike.
        return Path.GetUniformPath(obj).ToLowerInvariant().GetHashCode();
    }
}
