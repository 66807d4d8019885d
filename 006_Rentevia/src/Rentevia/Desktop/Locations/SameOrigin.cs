using Fenvivia.Common.IO;
using System.Collections.Generic;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop.Locations
{
    public class SameOrigin : IEqualityComparer<IDesktopLocation>
    {
        public bool Equals(IDesktopLocation x, IDesktopLocation y)
        {
            // Checked both ways because IsParentOrEqual looks one way only; either location
            // holding or equaling the other counts as the same.
            return Path.IsParentOrEqual(x.Path, y.Path) || Path.IsParentOrEqual(y.Path, x.Path);
        }

        public int GetHashCode(IDesktopLocation obj)
        {
            // Parent and child locations compare equal, so they must share a hash code.
            return 0;
        }
    }
}
