using System.Collections.Generic;
using System.Linq;

namespace Fenvivia.Common.Helpers
{
    /// <summary>
    /// Checks on collections that also accept null: a null collection counts as empty.
    /// </summary>
    public static class ListValidation
    {
        public static bool IsNotEmpty<T>(IEnumerable<T> list)
        {
            return list != null && list.Any();
        }

        public static bool NotEmpty<T>(IEnumerable<T> list)
        {
            return IsNotEmpty(list);
        }
    }
}
