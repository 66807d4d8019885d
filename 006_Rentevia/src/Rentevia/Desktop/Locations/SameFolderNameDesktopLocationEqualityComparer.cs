/*
 * Matches desktop locations by folder name alone, ignoring case under invariant culture, for use
 * in sets and dictionaries.
 */
using System;
using System.Collections.Generic;

namespace Rentevia.Desktop.Locations {
    public class SameFolderNameDesktopLocationEqualityComparer : IEqualityComparer<IDesktopLocation> {
        public SameFolderNameDesktopLocationEqualityComparer() {
        }

        public bool Equals(IDesktopLocation x, IDesktopLocation y) {
            return x.FolderName.Equals(y.FolderName, StringComparison.InvariantCultureIgnoreCase);
        }

        public int GetHashCode(IDesktopLocation obj) {
            // Uses the same rule as Equals, so "Docs" and "DOCS" hash alike.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.FolderName);
        }
    }
}
