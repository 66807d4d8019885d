/*
 * Reports how many atomic steps finished since the previous report, as a delta rather than a
 * running total.
 */
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class AtomicProgress
    {
        #region fields

        public long AtomicOperationsDeltaSinceLastCall = 0;

        #endregion fields
        #region constructors

        public AtomicProgress ( )
        {
        }

        #endregion constructors
        #region properties

        [ NotNull ]
        public static AtomicProgress One
        {
            // Builds a new object on every call, so a caller changing its delta cannot affect
            // anyone else.
            get { return new AtomicProgress { AtomicOperationsDeltaSinceLastCall = 1 }; }
        }

        #endregion properties
    }
}
