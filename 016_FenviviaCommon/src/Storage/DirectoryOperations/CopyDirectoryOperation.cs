/*
 * Copies a tree one entry at a time. The inherited mapping supplies each entry's target id, and
 * this class either creates that directory or copies the file into the target's parent directory.
 */
using System.Threading;
using Path = Fenvivia.Common.IO.Path;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public class CopyDirectoryOperation : AbstractUniformTargetDirectoryOperation
    {
        public CopyDirectoryOperation(string rootDirectoryId, string targetDirectory, IStorageOperator storage = null)
            : base(rootDirectoryId, targetDirectory, storage)
        {
        }

        public override string Execute(DirectoryOperationExecuteArgs args, string targetId, CancellationToken cancellationToken)
        {
            var targetDir = Path.GetDirectoryName(targetId);
            var name = Path.GetFileName(targetId);
            if (args.StorageInfo.IsDirectory)
                Storage.CreateDirectory(targetDir, name, cancellationToken);
            else
                Storage.CopyFile(args.StorageInfo.Id, targetDir, cancellationToken);
            // Returns the source id, not the target id.
            return args.StorageInfo.Id;
        }
    }
}
