namespace Rentevia.Desktop
{
    /// <summary>
    /// A folder holding the shortcuts that map the shared folders of one encrypted folder, and
    /// that folder's encrypted name.
    /// </summary>
    internal sealed class DropboxPathDescriptor
    {
        public DropboxPathDescriptor(string path, string encryptedName)
        {
            Path = path;
            EncryptedName = encryptedName;
        }

        public string Path { get; }

        public string EncryptedName { get; }
    }
}
