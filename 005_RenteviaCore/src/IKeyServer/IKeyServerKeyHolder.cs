/*
 * Key server record holding a public key and encrypted private and AES keys as strings.
 */
using System;

namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerKeyHolder : IKeyServerIdHolder
    {
        String PublicKeyString { get; set; }
        String EncryptedPrivateKeyString { get; set; }
        String EncryptedAesKeyString { get; set; }
    }
}
