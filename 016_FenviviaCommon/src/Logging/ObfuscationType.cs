/*
 * Three combinable masking modes, bits 1, 2 and 4; there is no zero member.
 */
using System;

namespace Fenvivia.Common.Logging
{
    [Flags]
    public enum ObfuscationType
    {
        Strict = 0x1,
        ShowLast3Characters = 0x2,
        KeywordBased = 0x4
    }
}
