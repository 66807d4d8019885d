/*
 * Describes a header's raw lengths part: id, cipher padding, core and padding lengths and core MAC
 * bytes, which can be written to a stream or turned into bytes.
 */
using Fenvivia.Common;
using Fenvivia.Common.IO;

namespace Rentevia.Core
{
    public interface IRawHeader : ICopyable
    {
        string Id { get; }

        uint CipherPaddingLength { get; set; }

        uint HeaderCoreLength { get; set; }

        uint HeaderPaddingLength { get; set; }

        byte[] HeaderCoreMacBytes { get; }

        void Write(FileStream stream, bool resetPosition = true);

        byte[] GetBytes(byte[] headerCoreMacBytes);
    }
}
