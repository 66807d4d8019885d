using Rentevia.Core;

namespace Rentevia.Encryption
{
    /// <summary>
    /// An encrypted file name decrypted, but its MAC does not match the decrypted name.
    /// </summary>
    public class InvalidFilenameMacException : SecInternalException
    {
    }
}
