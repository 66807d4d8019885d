namespace Fenvivia.Common.Cryptography.Interfaces
{
    public interface IRsaPublicKey : IRsaKey
    {
        /// <summary>
        /// The PEM body without header and footer, as sent to the key server.
        /// </summary>
        string AsString();
    }
}
