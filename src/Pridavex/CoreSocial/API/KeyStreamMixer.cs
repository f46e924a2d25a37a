internal static class KeyStreamMixer {
	/// <summary>
	/// Decodes data in place and returns the same array. Key must hold at least three bytes.
	/// </summary>
	public static byte[] ApplyKeyStream (byte[] key, byte[] data)
	{
		byte salt = key [1];
		int length = data.Length;
		byte previous = (byte)(length + 11 ^ salt + 7);
		uint state = (key [0] | (uint)key [2] << 8) + ((uint)previous << 3);
		ushort stream = 0;
		for (int i = 0; i < length; i++) {
			if ((i & 1) == 0) {
				// A linear congruential step. Each step yields 16 bits, which serve two data
				// bytes, low byte first.
				state = state * 214013u + 2531011u;
				stream = (ushort)(state >> 16);
			}
			byte mix = (byte)stream;
			stream >>= 8;
			byte current = data [i];
			data [i] = (byte)(current ^ salt ^ previous + 3 ^ mix);
			// The next byte's mask depends on the encoded byte just read, so bytes must be
			// processed in order from the start.
			previous = current;
		}
		return data;
	}
}
