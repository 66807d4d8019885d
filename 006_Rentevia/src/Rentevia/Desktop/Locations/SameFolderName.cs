/*
 * Compares desktop locations by folder name only, ignoring letter case, so hashed collections
 * treat same-named locations as one.
 */
using System;
using System.Collections.Generic;
using Fenvivia.Common;

namespace Rentevia.Desktop.Locations
{
    public class SameFolderName : IEqualityComparer<IDesktopLocation>
    {
        public bool Equals(IDesktopLocation x, IDesktopLocation y)
        {
            return x.FolderName.CaseInsensitiveEquals(y.FolderName);
        }

        public int GetHashCode(IDesktopLocation obj)
        {
            // Hashing ignores case so "Docs" and "docs" hash alike, matching Equals.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.FolderName);
        }
    }
}
