/*
 * The length part of a file header: an id, three length fields and the core MAC bytes, writable to
 * a stream.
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
