/*
 * Lets dictionaries and sets key on path strings: equality is delegated to Path.IsEqual, and
 * hashes come from the uniform, lower-cased path text.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Fenvivia.Common.IO
{
    sealed class PathEqualityComparer : IEqualityComparer<string>
    {
        public PathEqualityComparer()
        {}

        public bool Equals(string x, string y)
        {
            var isEqual = Path.IsEqual(x, y);
            return (isEqual);
        }

        public int GetHashCode(string obj)
        {
            var hashCode = Path.GetUniformPath(obj).ToLowerInvariant().GetHashCode();
            return (hashCode);
        }
    }
}
