using System;
using System.Security.Cryptography;
using System.Text;
using Rentevia.Core.Annotations;

/// <summary>
/// Use Windows Crypto API (DPAPI) to encrypt byte arrays
/// </summary>
[UsedImplicitly]
internal sealed class DpapiProtector : Fenvivia.Common.AbstractProtectedData
{
    public DpapiProtector()
    {
    }

    /// <summary>
    /// Decoded once per process. Changing it makes every blob protected with entropy unreadable
    /// without the fallback.
    /// </summary>
    static readonly byte[] entropy = Convert.FromBase64String(StringDecoder.it(1884242141));

    /// <summary>
    /// Encrypts the raw data.
    /// </summary>
    [NotNull]
    public override byte[] Protect([NotNull] byte[] data)
    {
        // CurrentUser scope: only the same Windows user can unprotect the result.
        byte[] encrypted = System.Security.Cryptography.ProtectedData.Protect(data, entropy, DataProtectionScope.CurrentUser);
        return encrypted;
    }

    [NotNull]
    public override string Protect([NotNull] string input)
    {
        byte[] data = Encoding.UTF8.GetBytes(input);
        byte[] encrypted = Protect(data);
        string encoded = Convert.ToBase64String(encrypted);
        return encoded;
    }

    [NotNull]
    public override byte[] Unprotect([NotNull] byte[] data, bool withEntropy)
    {
        if (withEntropy == false)
        {
            return System.Security.Cryptography.ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
        }
        else
        {
            try
            {
                var decrypted = System.Security.Cryptography.ProtectedData.Unprotect(data, entropy, DataProtectionScope.CurrentUser);
                return decrypted;
            }
            catch (CryptographicException)
            {
                var decrypted = System.Security.Cryptography.ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);

                return decrypted;
            }
        }
    }

    public override string Unprotect(string input, bool withEntropy)
    {
        var data = Convert.FromBase64String(input);
        var decrypted = Unprotect(data, withEntropy);
        var encoded = Encoding.UTF8.GetString(decrypted);
        return encoded;
    }
}
