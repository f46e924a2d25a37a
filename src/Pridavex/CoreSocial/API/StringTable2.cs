using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class StringTable2 {
	private static StringTable2.StringCache cache;
	private static StringTable2.ResourceReader reader;
	private static byte[] sharedKey;
	private static short keyLength;
	private static int state;
	private static byte[] publicKeyToken;
	private static int seed;
	private static int callerHash;
	private static StringTable2.CallerFlags callerFlags;

	/// <summary>
	/// The type initializer records what kind of method caused it to run. callerHash is later
	/// folded into the decoding key, so the first use of this type changes which key is derived.
	/// </summary>
	[MethodImpl (MethodImplOptions.NoInlining)]
	static StringTable2 ()
	{
		cache = new StringTable2.StringCache (1266);
		int depth = 1;
		// Skipping one frame makes GetFrame(0) the caller of this initializer.
		StackTrace stackTrace = new StackTrace (depth, false);
		depth--;
		StackFrame frame = stackTrace.GetFrame (depth);
		int hash = -1866002811 ^ 314203620;
		MethodBase method = frame == null ? null : frame.GetMethod ();
		if (frame != null) {
			hash ^= 314179584;
		}
		Type type = (method == null) ? null : method.DeclaringType;
		if (type == typeof (RuntimeMethodHandle)) {
			hash ^= 807 + depth;
			callerFlags |= StringTable2.CallerFlags.Reflection;
		} else if (type == null) {
			hash ^= 37046;
			callerFlags |= StringTable2.CallerFlags.Missing;
		} else if (type.Assembly != typeof (StringTable2).Assembly) {
			hash ^= 724202217;
			callerFlags |= StringTable2.CallerFlags.Foreign;
		} else {
			hash ^= 24036 - depth;
			callerFlags |= StringTable2.CallerFlags.Trusted;
		}
		callerHash += hash;
	}

	/// <summary>
	/// Decodes an LZ-style stream into output until output is full. One flag byte governs the next
	/// eight items, low bit first. A clear bit copies a literal byte. A set bit reads two bytes as
	/// a back-reference.
	/// </summary>
	private static void Decompress (byte[] source, int offset, byte[] output)
	{
		int written = 0;
		int flags = 0;
		// Starting at 128 makes the first shift reach 256, so a flag byte is read before the first
		// item.
		int mask = 128;
		int total = output.Length;
		while (written < total) {
			if ((mask <<= 1) == 256) {
				mask = 1;
				flags = source [offset++];
			}
			if ((flags & mask) != 0) {
				// The top six bits of the first byte give the length, plus 3. The low ten bits of
				// both bytes give the distance. For bytes 0x0C 0x05: length (12 >> 2) + 3 = 6,
				// distance 0x0C05 & 1023 = 5.
				int length = (source [offset] >> 2) + 3;
				int distance = (source [offset] << 8 | source [offset + 1]) & 1023;
				offset += 2;
				int from = written - distance;
				// A reference before the start of output ends decoding early and leaves the
				// remaining bytes zero.
				if (from < 0) {
					return;
				}
				// Copying one byte at a time lets a reference overlap what it writes, so a
				// distance of 1 repeats the last byte. The copy stops at the end of output even
				// when length is not used up.
				while (--length >= 0 && written < total) {
					output [written++] = output [from++];
				}
			} else {
				output [written++] = source [offset++];
			}
		}
	}

	[MethodImpl (MethodImplOptions.NoInlining)]
	internal static string GetString (int id)
	{
		string text;
		int key;
		byte[] keyBytes;
		int header;
		StringTable2.StringCache lockObject;
		// Every cache lookup and all reader state are guarded by the cache's monitor. The whole
		// decode runs under it.
		Monitor.Enter (lockObject = cache);
		try {
			// The loop repeats only when an entry redirects to another id. The cache is checked
			// again under the new id.
			while (true) {
				text = cache.Lookup (id);
				if (text != null) {
					return text;
				}
				// The reader and key are set up on the first cache miss, and again after the
				// reader is closed further down.
				if (reader == null) {
					Assembly executingAssembly = Assembly.GetExecutingAssembly ();
					state |= 1610370;
					Stream manifestResourceStream = executingAssembly.GetManifestResourceStream ("\u2005\u2004\u2003\u2000\u2008\u2004\u2002\u2005\u200a");
					int num = 1;
					StackTrace stackTrace = new StackTrace (num, false);
					state ^= 6470 | num;
					num--;
					StackFrame frame = stackTrace.GetFrame (num);
					MethodBase method = (frame == null) ? null : frame.GetMethod ();
					state ^= num + 128;
					Type type = (method == null) ? null : method.DeclaringType;
					if (frame == null) {
						state ^= 219315;
					}
					bool flag = type == typeof (RuntimeMethodHandle);
					state ^= 160;
					if (!flag) {
						flag = (type == null);
						if (flag) {
							state ^= 219283;
						}
					}
					if (flag == (stackTrace != null)) {
						state ^= 32;
					}
					state ^= 6502 | num + 1;
					reader = new StringTable2.ResourceReader (manifestResourceStream);
					// A zero length means the shared key is absent. Each entry then carries its
					// own key, with a fixed size or, when keyLength is -1, a size stored before
					// the entry.
					short length = (short)(reader.ReadInt16 () ^ 21263);
					if (length == 0) {
						keyLength = (short)(reader.ReadInt16 () ^ 6007);
					} else {
						sharedKey = reader.ReadBytes (length);
					}
					AssemblyName assemblyName;
					try {
						assemblyName = executingAssembly.GetName ();
					} catch {
						assemblyName = new AssemblyName (executingAssembly.FullName);
					}
					publicKeyToken = assemblyName.GetPublicKeyToken ();
					if (publicKeyToken != null && publicKeyToken.Length == 0) {
						publicKeyToken = null;
					}
					key = callerHash;
					callerHash = 0;
					long fingerprint = AssemblyFingerprint.ComputeFingerprint ();
					key ^= (int)(uint)fingerprint;
					key ^= -1794718807;
					seed = key;
					state = state & 268435314 ^ 6788;
					if ((callerFlags & StringTable2.CallerFlags.Trusted) == 0) {
						state = 43962;
					}
				} else {
					key = seed;
				}
				// When the initializer was not run from this assembly, every call returns the same
				// three-character text instead of a stored string.
				if (state == 43962) {
					return new string (new char[] {
						'X',
						'0',
						'X'
					});
				}
				// The stream offset depends on both id and key, so a different key seeks to a
				// different place.
				int position = id ^ -1331899810 ^ key;
				reader.GetStream ().Position = position;
				if (sharedKey != null) {
					keyBytes = sharedKey;
				} else {
					short size;
					if (keyLength == -1) {
						size = (short)(reader.ReadInt16 () ^ 5113 ^ position);
					} else {
						size = keyLength;
					}
					if (size == 0) {
						keyBytes = null;
					} else {
						keyBytes = reader.ReadBytes (size);
						for (int i = 0; i != keyBytes.Length; i++) {
							// Per-entry key bytes are XORed with the bytes of seed in turn, lowest
							// byte first: i = 0 uses bits 0 to 7, i = 1 uses bits 8 to 15, and so
							// on.
							keyBytes [i] ^= (byte)(seed >> ((i & 3) << 3));
						}
					}
				}
				header = reader.ReadInt32 () ^ position ^ 1412916230 ^ key;
				// A header of -2 marks a redirect. The next four bytes encode the id to follow.
				if (header != -2) {
					break;
				}
				byte[] redirect = reader.ReadBytes (4);
				id = 1412916230 ^ key;
				id = (redirect [2] | redirect [3] << 16 | redirect [0] << 8 | redirect [1] << 24) ^ -id;
			}
			// Header layout: bit 31 means one byte per char, bit 30 means compressed, bit 29 means
			// do not cache, and the low 29 bits give the stored byte count. For example,
			// 0x40000010 is a compressed entry of 16 bytes.
			bool isAnsi = (header & int.MinValue) != 0;
			bool isCompressed = (header & 1073741824) != 0;
			bool isVolatile = (header & 536870912) != 0;
			header &= 536870911;
			byte[] data = KeyStreamMixer.ApplyKeyStream (keyBytes, reader.ReadBytes (header));
			if ((publicKeyToken != null) != (state != 1607814)) {
				for (int j = 0; j < header; j++) {
					// Uses the 8-byte public key token, each byte rotated left by 3.
					byte rotated = publicKeyToken [j & 7];
					rotated = (byte)(rotated << 3 | rotated >> 5);
					data [j] = (byte)(data [j] ^ rotated);
				}
			}
			int check = state - 12;
			byte[] plain;
			int plainLength;
			if (!isCompressed) {
				plain = data;
				plainLength = header;
			} else {
				// A compressed entry begins with its decoded length in the byte order [1] [0] [3]
				// [2], high to low. Decompression starts after those four bytes.
				plainLength = data [2] | data [0] << 16 | data [3] << 8 | data [1] << 24;
				plain = new byte[plainLength];
				Decompress (data, 4, plain);
			}
			if (isAnsi && check == 1607802) {
				char[] chars = new char[plainLength];
				for (int k = 0; k < plainLength; k++) {
					chars [k] = (char)plain [k];
				}
				text = new string (chars);
			} else {
				text = Encoding.Unicode.GetString (plain, 0, plain.Length);
			}
			check += 127 + (check & 3) << 5;
			// Unless state holds the value it has after a normal setup, the stored text is
			// replaced by a hexadecimal number.
			if (check != 1611930) {
				text = (id + header ^ 936568 ^ check & 1293).ToString ("X");
			}
			// Entries marked not to cache are decoded again on every call.
			if (!isVolatile) {
				text = string.Intern (text);
				cache.Add (id, text);
				// Once all 1266 entries are cached, the stream and key material are released.
				if (cache.GetCount () == 1266) {
					reader.Close ();
					reader = null;
					publicKeyToken = null;
					sharedKey = null;
				}
			}
			return text;
		} finally {
			Monitor.Exit (lockObject);
		}
	}

	internal sealed partial class StringCache {
		private StringTable2.StringCache.CacheSlot[] slots;
		private int count;

		public StringCache ()
		{
			slots = new StringTable2.StringCache.CacheSlot[16];
		}

		/// <summary>
		/// Rounds 2 × capacity up to a power of two of at least 16. For example, 1266 gives 2532,
		/// which gives 4096. If doubling overflows, the size falls back to 16.
		/// </summary>
		public StringCache (int capacity)
		{
			int size = 16;
			capacity <<= 1;
			while (size < capacity && size > 0) {
				size <<= 1;
			}
			if (size < 0) {
				size = 16;
			}
			slots = new StringTable2.StringCache.CacheSlot[size];
		}

		internal struct CacheSlot {
			public int HashCode;
			public string Text;
		}
	}

	private sealed partial class ResourceReader {
		private Stream stream;
		private byte[] buffer;

		public ResourceReader (Stream stream)
		{
			this.stream = stream;
			buffer = new byte[4];
		}
	}
}
