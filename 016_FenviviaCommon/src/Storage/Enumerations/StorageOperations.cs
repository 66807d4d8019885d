/*
 * Kinds of operation a caller can query through IStorageOperator.IsOperationAllowed, including an
 * online-connection check.
 */
namespace Fenvivia.Common.Storage.Enumerations
{
    public enum StorageOperations
    {
        DownloadFolder,
        UploadFolder,
        RenameFolder,
        RenameFile,
        CopyFolder,
        CopyFile,
        MoveFolder,
        MoveFile,
        CheckOnlineConnected
    }
}
