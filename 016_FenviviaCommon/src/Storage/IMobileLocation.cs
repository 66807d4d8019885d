namespace Fenvivia.Common.Storage
{
    /// <summary>
    /// A linked cloud storage account.
    /// </summary>
    public interface IMobileLocation
    {
        /// <summary>
        /// Whether the account is reached online; an offline location needs no remount when it
        /// changes.
        /// </summary>
        ConnectionType ConnectionType { get; }
    }

    public enum ConnectionType
    {
        Online,
        Offline
    }
}
