/*
 * Serialized length fields of a file header plus the MAC bytes of the header core; one Write
 * overload uses the stored MAC and the other takes a supplied one, with resetPosition true by
 * default.
 */
using System.IO;

namespace Rentevia.Core.IEncryption.IHeaders
{
    public interface IRawHeader
    {
        uint CipherPaddingLength { get; set; }

        uint HeaderCoreLength { get; set; }

        uint HeaderPaddingLength { get; set; }

        byte[] HeaderCoreMacBytes
        {
            get;
        }

        void Write(Stream stream, bool resetPosition = true);

        void Write(Stream stream, byte[] headerCoreMacBytes, bool resetPosition = true);
    }
}
