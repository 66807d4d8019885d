/*
 * Lists a file's encryption state, or the reason why it cannot be encrypted.
 */
namespace Fenvivia.Common.IO
{
    public enum FileEncryptionStatus
    {
        Encryptable = 0,
        Encrypted = 1,
        SystemFile = 2,
        RootDir = 3,
        SystemDirectory = 4,
        Unknown = 5,
        NoFilesystemSupport = 6,
        UserDisallowed = 7,
        ReadOnly = 8
    }
}
