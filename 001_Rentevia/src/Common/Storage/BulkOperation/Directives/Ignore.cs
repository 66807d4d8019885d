namespace Common.Storage.BulkOperation.Directives
{
    using System;

    /// <summary>
    /// Shall force our bulk operation to ignore the execution of a certain task.
    /// </summary>
    public class Ignore : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ignore" /> class.
        /// </summary>
        public Ignore()
        {
        }
    }
}
