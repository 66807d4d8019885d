/*
 * Maps each entry under a source root to the same relative path under one fixed target directory,
 * with the root itself included.
 */
using System;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public abstract class AbstractUniformTargetDirectoryOperation : AbstractNewTargetDirectoryOperation
    {
        private readonly string _targetDirectory;

        protected AbstractUniformTargetDirectoryOperation(string rootDirectoryId, string targetDirectory, IStorageOperator storage = null)
            : base(rootDirectoryId, storage)
        {
            Context.IncludeRoot = true;
            _targetDirectory = targetDirectory;
        }

        protected override string GetNewPath(DirectoryOperationExecuteArgs args)
        {
            var rootDir = args.RootDirectoryId.Id;
            // A leading root id is swapped as a prefix, so root "a/b", entry "a/b/c" and target
            // "x" give "x/c"; otherwise each occurrence of the root id is replaced.
            var newRoot = args.StorageInfo.Id.StartsWith(rootDir, StringComparison.Ordinal)
                ? _targetDirectory + args.StorageInfo.Id.Substring(rootDir.Length)
                : args.StorageInfo.Id.Replace(rootDir, _targetDirectory);
            return newRoot;
        }
    }
}
