/*
 * Declares a network-drive test and creation of temporary files and directories, each returning a
 * path.
 */
namespace Fenvivia.Common.IO
{
    public interface IPath
    {
        bool IsNetworkDrive(string path);
        string CreateTempDirectory();
        string CreateTempFile();
        string GetTempFilePath();
    }
}
