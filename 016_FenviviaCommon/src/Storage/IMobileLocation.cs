namespace Fenvivia.Common.Storage
{
    /// <summary>
    /// A linked cloud storage account.
    /// </summary>
    public interface IMobileLocation
    {
    }
}
