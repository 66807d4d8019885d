/// <summary>
/// XORs each byte of data in place with seed[1], the previous input byte plus 3, and a byte from a
/// linear congruential stream seeded by seed[0], seed[2] and the data length; seed needs at least
/// three bytes.
/// </summary>
internal static class ByteScrambler
{
	public static byte[] Unscramble(byte[] seed, byte[] data)
	{
		byte salt = seed[1];
		int length = data.Length;
		byte previous = (byte)(length + 11 ^ salt + 7);
		uint state = (uint)(seed[0] | seed[2] << 8) + (uint)((uint)previous << 3);
		ushort stream = 0;
		for (int i = 0; i < length; i++)
		{
			if ((i & 1) == 0)
			{
				state = state * 214013u + 2531011u;
				stream = (ushort)(state >> 16);
			}
			byte streamByte = (byte)stream;
			stream = (ushort)(stream >> 8);
			byte current = data[i];
			data[i] = (byte)(current ^ salt ^ previous + 3 ^ streamByte);
			previous = current;
		}
		return data;
	}
}
