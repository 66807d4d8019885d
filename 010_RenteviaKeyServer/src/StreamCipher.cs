/// <summary>
/// Transforms data in place and returns the same array, XORing each byte with key[1], the preceding
/// input byte plus 3 and a keystream byte. A linear congruential state seeded from key[0], key[2]
/// and the length steps every second byte, supplying its low then high byte.
/// </summary>
internal static class StreamCipher
{
    public static byte[] ApplyKeystream(byte[] key, byte[] data)
    {
        byte keyByte = key[1];
        int length = data.Length;
        byte previous = (byte)((length + 11) ^ (keyByte + 7));
        uint state = (uint)(key[0] | (key[2] << 8)) + ((uint)previous << 3);
        ushort bits = 0;
        for (int index = 0; index < length; index++)
        {
            if ((index & 1) == 0)
            {
                state = state * 214013 + 2531011;
                bits = (ushort)(state >> 16);
            }
            byte keystreamByte = (byte)bits;
            bits >>= 8;
            byte original = data[index];
            data[index] = (byte)(original ^ keyByte ^ (previous + 3) ^ keystreamByte);
            previous = original;
        }
        return data;
    }
}
