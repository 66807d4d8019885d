/*
 * Carries the result of a finished bulk operation to Finished handlers. The result is set once in
 * the constructor and can only be read afterwards. The chained operation forwards these args
 * unchanged from its last step.
 */
using System;
using System.Diagnostics;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class BulkOperationFinishedArgs < T > : EventArgs
    {
        #region fields

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private readonly BulkOperationResult < T > result;

        #endregion fields
        #region constructors

        public BulkOperationFinishedArgs ( BulkOperationResult < T > result )
        {
            this.result = result;
        }

        #endregion constructors
        #region properties

        public BulkOperationResult < T > Result
        {
            get { return result; }
        }

        #endregion properties
    }
}
