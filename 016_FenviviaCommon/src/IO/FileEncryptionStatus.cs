/*
 * Nine encryption states with explicit numbers 0 to 8, each used once, so member order does not
 * matter.
 */
namespace Fenvivia.Common.IO
{
    public enum FileEncryptionStatus
    {
        Encryptable = 0,
        Encrypted = 1,
        ReadOnly = 8,
        RootDir = 3,
        SystemFile = 2,
        SystemDirectory = 4,
        NoFilesystemSupport = 6,
        Unknown = 5,
        UserDisallowed = 7
    }
}
