/// <summary>
/// XORs data in place with a keystream from a linear congruential generator seeded by seed bytes 0
/// to 2 and the data length. Each byte also mixes in seed[1] and the previous input byte, and the
/// same array is returned.
/// </summary>
static class StreamCipher
{
	public static byte[] ApplyKeystream(byte[] seed,
	 byte[] data)
	{
		byte seedByte = seed[1];
		int length = data.Length;
		byte previous = (byte) (length + 11 ^ seedByte + 7);
		uint state = (seed[0] | ((uint) seed[2]) << 8) + ((uint) previous << 3);
		ushort keystream = 0;
		for (int index = 0; index < length; index++)
		{
			if ((index & 1) == 0)
			{
				state = state * 214013u + 2531011u;
				keystream = (ushort) (state >> 16);
			}
			byte keyByte = (byte) keystream;
			keystream >>= 8;
			byte current = data[index];
			data[index] = (byte) (current^seedByte^previous + 3^keyByte);
			previous = current;
		}
		return data;
	}
}
