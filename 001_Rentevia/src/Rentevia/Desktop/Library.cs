namespace Rentevia.Desktop
{
    /// <summary>
    /// The synced libraries of one SharePoint account and the folder their mapping shortcuts are
    /// kept in.
    /// </summary>
    internal sealed class Library
    {
        public Library(string accountName, string shortcutDirectory)
        {
            AccountName = accountName;
            ShortcutDirectory = shortcutDirectory;
        }

        public string AccountName { get; }

        public string ShortcutDirectory { get; }
    }
}
