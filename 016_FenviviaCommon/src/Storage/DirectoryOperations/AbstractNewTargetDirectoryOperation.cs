using System.Threading;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.DirectoryOperations
{
    /// <summary>
    /// A directory operation that gives each entry a new target id, e.g. for a copy.
    /// </summary>
    public abstract class AbstractNewTargetDirectoryOperation : AbstractDirectoryOperation
    {
        protected AbstractNewTargetDirectoryOperation(string rootDirectoryId, IStorageOperator storage = null)
            : base(rootDirectoryId, storage)
        {
        }

        protected abstract string GetNewPath(DirectoryOperationExecuteArgs args);

        public abstract string Execute(DirectoryOperationExecuteArgs args, string targetId, CancellationToken cancellationToken);

        public override string Execute(DirectoryOperationExecuteArgs args, CancellationToken cancellationToken)
        {
            return Execute(args, GetNewPath(args), cancellationToken);
        }
    }
}
