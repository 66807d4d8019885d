using System;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    /// <summary>
    /// This is the default implementation. Create derivatives if you wan't to add context.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BulkOperationErrorArgs < T > : EventArgs
    {
        #region fields

        /// <summary>
        /// These fields are public and mutable, so a handler can set Handling to choose how the
        /// operation goes on.
        /// </summary>
        public Exception            Exception;

        public BulkOperationErrorHandling Handling;

        public T                    ResponsibleItem;

        #endregion fields
        #region constructors

        public BulkOperationErrorArgs ( )
        {
        }

        #endregion constructors
    }
}
