/// <summary>
/// Converts between 32- and 64-bit unsigned integers and four- or eight-byte arrays in big-endian
/// or little-endian order. Overloads without an offset work from index 0, and the offset overloads
/// start at the given index. The 64-bit methods split the value into two 32-bit halves and reuse
/// the 32-bit methods, so every 64-bit call touches eight consecutive bytes. No bounds checks are
/// made, so a buffer that is too short throws IndexOutOfRangeException from the array access.
/// </summary>
internal sealed class EndianConverter
{
    /// <summary>
    /// The private constructor prevents instances, since every member is static.
    /// </summary>
    private EndianConverter()
    {
    }

    internal static void WriteUInt32BigEndian(uint value, byte[] buffer)
    {
        // Example: 0x12345678 writes 12, 34, 56, 78 into buffer[0..3], and the cast to byte keeps
        // only the low eight bits of each shifted value.
        buffer[0] = (byte) (value >> 0x18);
        buffer[1] = (byte) (value >> 0x10);
        buffer[2] = (byte) (value >> 8);
        buffer[3] = (byte) value;
    }

    internal static void WriteUInt32BigEndian(uint value, byte[] buffer, int offset)
    {
        buffer[offset] = (byte) (value >> 0x18);
        // The assignment inside the subscript advances the index, so the four writes land on
        // offset through offset+3; the caller's variable is unchanged because offset is passed by
        // value.
        buffer[offset = offset + 1] = (byte) (value >> 0x10);
        buffer[offset = offset + 1] = (byte) (value >> 8);
        buffer[offset = offset + 1] = (byte) value;
    }

    internal static uint ReadUInt32BigEndian(byte[] buffer)
    {
        // Each byte is widened to uint before shifting, so the bytes 12 34 56 78 read back as
        // 0x12345678.
        uint num = ((uint) (buffer[0])) << 0x18;
        num |= ((uint) (buffer[1])) << 0x10;
        num |= ((uint) (buffer[2])) << 8;
        return (num | buffer[3]);
    }

    internal static uint ReadUInt32BigEndian(byte[] buffer, int offset)
    {
        uint num = ((uint) (buffer[offset])) << 0x18;
        num |= ((uint) (buffer[offset = offset + 1])) << 0x10;
        num |= ((uint) (buffer[offset = offset + 1])) << 8;
        return (num | buffer[offset = offset + 1]);
    }

    internal static ulong ReadUInt64BigEndian(byte[] buffer)
    {
        uint num = ReadUInt32BigEndian(buffer);
        uint num2 = ReadUInt32BigEndian(buffer, 4);
        // The high word comes from bytes 0-3 and the low word from bytes 4-7; casting to ulong
        // before the 32-bit shift keeps the high half from being lost.
        return ((((ulong) num) << 0x20) | num2);
    }

    internal static ulong ReadUInt64BigEndian(byte[] buffer, int offset)
    {
        uint num = ReadUInt32BigEndian(buffer, offset);
        uint num2 = ReadUInt32BigEndian(buffer, offset + 4);
        return ((((ulong) num) << 0x20) | num2);
    }

    internal static void WriteUInt64BigEndian(ulong value, byte[] buffer)
    {
        WriteUInt32BigEndian((uint) (value >> 0x20), buffer);
        WriteUInt32BigEndian((uint) value, buffer, 4);
    }

    internal static void WriteUInt64BigEndian(ulong value, byte[] buffer, int offset)
    {
        WriteUInt32BigEndian((uint) (value >> 0x20), buffer, offset);
        WriteUInt32BigEndian((uint) value, buffer, offset + 4);
    }

    internal static void WriteUInt32LittleEndian(uint value, byte[] buffer)
    {
        // Little-endian reverses the order, so 0x12345678 writes 78, 56, 34, 12.
        buffer[0] = (byte) value;
        buffer[1] = (byte) (value >> 8);
        buffer[2] = (byte) (value >> 0x10);
        buffer[3] = (byte) (value >> 0x18);
    }

    internal static void WriteUInt32LittleEndian(uint value, byte[] buffer, int offset)
    {
        buffer[offset] = (byte) value;
        buffer[offset = offset + 1] = (byte) (value >> 8);
        buffer[offset = offset + 1] = (byte) (value >> 0x10);
        buffer[offset = offset + 1] = (byte) (value >> 0x18);
    }

    internal static uint ReadUInt32LittleEndian(byte[] buffer)
    {
        uint num = buffer[0];
        num |= ((uint) (buffer[1])) << 8;
        num |= ((uint) (buffer[2])) << 0x10;
        return (num | (((uint) (buffer[3])) << 0x18));
    }

    internal static uint ReadUInt32LittleEndian(byte[] buffer, int offset)
    {
        uint num = buffer[offset];
        num |= ((uint) (buffer[offset = offset + 1])) << 8;
        num |= ((uint) (buffer[offset = offset + 1])) << 0x10;
        return (num | (((uint) (buffer[offset = offset + 1])) << 0x18));
    }

    internal static ulong ReadUInt64LittleEndian(byte[] buffer)
    {
        uint num = ReadUInt32LittleEndian(buffer);
        uint num2 = ReadUInt32LittleEndian(buffer, 4);
        // In little-endian the first four bytes hold the low word, so num2, read from bytes 4-7,
        // is the half shifted up.
        return ((((ulong) num2) << 0x20) | num);
    }

    internal static ulong ReadUInt64LittleEndian(byte[] buffer, int offset)
    {
        uint num = ReadUInt32LittleEndian(buffer, offset);
        uint num2 = ReadUInt32LittleEndian(buffer, offset + 4);
        return ((((ulong) num2) << 0x20) | num);
    }

    internal static void WriteUInt64LittleEndian(ulong value, byte[] buffer)
    {
        // The low half is written at index 0 and the high half at index 4, mirroring
        // ReadUInt64LittleEndian.
        WriteUInt32LittleEndian((uint) value, buffer);
        WriteUInt32LittleEndian((uint) (value >> 0x20), buffer, 4);
    }

    internal static void WriteUInt64LittleEndian(ulong value, byte[] buffer, int offset)
    {
        WriteUInt32LittleEndian((uint) value, buffer, offset);
        WriteUInt32LittleEndian((uint) (value >> 0x20), buffer, offset + 4);
    }
}
