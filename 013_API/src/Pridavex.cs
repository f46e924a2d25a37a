using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SocialPlatforms;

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
				reader.GetStream ().Position = (long)position;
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

internal static partial class AssemblyFingerprint {
	private static AssemblyFingerprint.FingerprintState state = new AssemblyFingerprint.FingerprintState ();

	[MethodImpl (MethodImplOptions.NoInlining)]
	internal static long ComputeFingerprint ()
	{
		// Calls from another assembly, or through an unexpected frame, get a fixed value instead
		// of the computed one.
		if (Assembly.GetCallingAssembly () != typeof (AssemblyFingerprint).Assembly || !IsTrustedCaller ()) {
			return 5038234971328056794L;
		}
		long result;
		AssemblyFingerprint.FingerprintState lockObject;
		Monitor.Enter (lockObject = state);
		try {
			long value = state.GetValue ();
			// A stored zero means the value has not been computed yet.
			if (value == 0L) {
				Assembly assembly = Assembly.GetExecutingAssembly ();
				List<byte> bytes = new List<byte> ();
				AssemblyName assemblyName;
				try {
					assemblyName = assembly.GetName ();
				} catch {
					assemblyName = new AssemblyName (assembly.FullName);
				}
				byte[] token = assemblyName.GetPublicKeyToken ();
				if (token != null && token.Length == 0) {
					token = null;
				}
				if (token != null) {
					bytes.AddRange (token);
				}
				bytes.AddRange (Encoding.Unicode.GetBytes (assemblyName.Name));
				int ownToken = GetMetadataToken (typeof (AssemblyFingerprint));
				int markerToken = AssemblyFingerprint.MarkerOne.GetToken ();
				// Bytes of the two metadata tokens are interleaved in this exact order. Changing
				// the order changes the fingerprint.
				bytes.Add ((byte)(ownToken >> 24));
				bytes.Add ((byte)(markerToken >> 16));
				bytes.Add ((byte)(ownToken >> 8));
				bytes.Add ((byte)markerToken);
				bytes.Add ((byte)(ownToken >> 16));
				bytes.Add ((byte)(markerToken >> 8));
				bytes.Add ((byte)ownToken);
				bytes.Add ((byte)(markerToken >> 24));
				int count = bytes.Count;
				ulong hash = 0ul;
				for (int i = 0; i != count; i++) {
					hash += bytes [i];
					hash += hash << 20;
					hash ^= hash >> 12;
					// Each buffered byte is cleared once it has been hashed.
					bytes [i] = 0;
				}
				hash += hash << 6;
				hash ^= hash >> 22;
				hash += hash << 30;
				value = (long)hash;
				value ^= -2134260695749845712L;
				state.SetValue (value);
			}
			result = value;
		} finally {
			Monitor.Exit (lockObject);
		}
		return result;
	}

	[MethodImpl (MethodImplOptions.NoInlining)]
	private static bool IsTrustedCaller ()
	{
		if (!CheckCallerFrame ()) {
			return false;
		}
		return true;
	}

	[MethodImpl (MethodImplOptions.NoInlining)]
	private static bool CheckCallerFrame ()
	{
		StackTrace stackTrace = new StackTrace ();
		// Frame 3 is the caller of ComputeFingerprint: frame 0 is this method, frame 1 is
		// IsTrustedCaller and frame 2 is ComputeFingerprint. NoInlining on all three keeps that
		// count valid.
		StackFrame frame = stackTrace.GetFrame (3);
		MethodBase method = frame == null ? null : frame.GetMethod ();
		Type type = (method == null) ? null : method.DeclaringType;
		if (type == typeof (RuntimeMethodHandle)) {
			return false;
		}
		if (type == null) {
			return false;
		}
		if (type.Assembly != typeof (AssemblyFingerprint).Assembly) {
			return false;
		}
		return true;
	}

	private static int GetMetadataToken (Type type)
	{
		return type.MetadataToken;
	}

	private sealed partial class FingerprintState {
		private int low;
		private int high;

		internal FingerprintState ()
		{
			SetValue (0L);
		}
	}

	private sealed partial class MarkerOne {
		public MarkerOne ()
		{
		}
	}
}

internal sealed class CacheStore2 : IEventSubscriber, IRecordWriter
{
	private LocalizedAsset asset;

	private ResourceEntry[] items;

	internal CacheStore2 (LocalizedAsset asset)
	{
		this.SetAsset (asset);
		this.SetItems (new ResourceEntry[0]);
	}

	private LocalizedAsset GetAsset ()
	{
		return this.asset;
	}

	private void SetAsset (LocalizedAsset asset)
	{
		this.asset = asset;
	}

	public ResourceEntry[] GetItems ()
	{
		return this.items;
	}

	private void SetItems (ResourceEntry[] items)
	{
		this.items = items;
	}

	public ResourceEntry GetItem (string id)
	{
		return this.FindItem (id);
	}

	/// <summary>
	/// Builds a new array on every change, so arrays already returned by GetItems are never
	/// altered. The profile is saved after each change.
	/// </summary>
	public ResourceEntry SetItem (ResourceEntry entry, string name)
	{
		if (entry == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582808060));
		}
		if (entry.NodeType () == EntryState2.Invalid) {
			throw new ArgumentOutOfRangeException (StringTable2.GetString (-582808060), StringTable2.GetString (-582808168));
		}
		if (string.IsNullOrEmpty (name)) {
			throw new ArgumentNullException (StringTable2.GetString (-582808255));
		}
		int num = this.IndexOfItem (entry.GetId ());
		ResourceEntry result;
		ResourceEntry[] array;
		if (num < 0) {
			array = new ResourceEntry[this.GetItems ().Length + 1];
			Array.Copy (this.GetItems (), array, this.GetItems ().Length);
			// A new id gets an entry with null data and title. An existing one keeps its old entry
			// as the base and takes the new data and title.
			result = new ResourceEntry (entry, null, null, name);
			array [this.GetItems ().Length] = result;
		} else {
			array = new ResourceEntry[this.GetItems ().Length];
			Array.Copy (this.GetItems (), array, this.GetItems ().Length);
			result = new ResourceEntry (array [num], entry.Data (), entry.Title (), name);
			array [num] = result;
		}
		this.SetItems (array);
		this.Notify ();
		return result;
	}

	public bool HasItem (string id)
	{
		return this.FindItem (id) != null;
	}

	public ResourceEntry FindItem (string id)
	{
		foreach (ResourceEntry entry in this.GetItems ()) {
			if (entry.MatchesId (id)) {
				return entry;
			}
		}
		return null;
	}

	public int IndexOfItem (string id)
	{
		for (int i = 0; i < this.GetItems ().Length; i++) {
			if (this.GetItems () [i].MatchesId (id)) {
				return i;
			}
		}
		return -1;
	}

	public void Clear ()
	{
		this.SetItems (new ResourceEntry[0]);
		this.Notify ();
	}

	internal void Notify ()
	{
		CacheStore.SaveProfile (this, this.GetAsset ());
	}

	void IRecordWriter.Write (ICommandSession session)
	{
		IKeyedBinder scope = ((IParameterBinder)session).BeginObject ();
		try {
			((IKeyedBinder)session).BindNamed (StringTable2.GetString (-582808239), DateTime.Now);
			IDataBinder list = ((IParameterBinder)session).BeginArray (StringTable2.GetString (-582797742));
			try {
				foreach (ResourceEntry entry in this.GetItems ()) {
					entry.Write (session);
				}
			} finally {
				if (list != null) {
					list.Dispose ();
				}
			}
		} finally {
			if (scope != null) {
				scope.Dispose ();
			}
		}
	}

	/// <summary>
	/// A null bag, or one without the list key, resets the store to empty.
	/// </summary>
	void IEventSubscriber.Subscribe (IValueBag values)
	{
		if (values != null && values.ContainsKey (StringTable2.GetString (-582797742))) {
			IValueBag list = values.GetValue (StringTable2.GetString (-582797742));
			ResourceEntry[] array = new ResourceEntry[list.GetCount ()];
			int num = 0;
			foreach (IValueBag child in list.GetValues ()) {
				array [num++] = ResourceEntry.Create ((PackageInfo)this.GetAsset (), child);
			}
			this.SetItems (array);
			return;
		}
		this.SetItems (new ResourceEntry[0]);
	}
}

internal sealed class Request
{
	private string name;

	/// <summary>
	/// Never null. The constructor substitutes an empty array.
	/// </summary>
	private PrefixedToken[] entries;

	private Request (string name, PrefixedToken[] entries)
	{
		this.SetName (name);
		this.SetEntries (entries ?? new PrefixedToken[0]);
	}

	public string GetName ()
	{
		return this.name;
	}

	private void SetName (string name)
	{
		this.name = name;
	}

	public PrefixedToken[] GetEntries ()
	{
		return this.entries;
	}

	private void SetEntries (PrefixedToken[] entries)
	{
		this.entries = entries;
	}

	public PrefixedToken FindEntry (string host)
	{
		foreach (PrefixedToken entry in this.GetEntries ()) {
			if (entry.MatchesHost (host)) {
				return entry;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces only the first match, in the shared array. Does nothing when no entry matches.
	/// </summary>
	internal void ReplaceEntry (string host, PrefixedToken entry)
	{
		for (int i = 0; i < this.GetEntries ().Length; i++) {
			if (this.GetEntries () [i].MatchesHost (host)) {
				this.GetEntries () [i] = entry;
				break;
			}
		}
	}

	public PrefixedToken FindValueEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582797173));
	}

	public PrefixedToken FindFirstKeyEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582791376));
	}

	public PrefixedToken FindSecondKeyEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582791362));
	}

	public PrefixedToken FindThirdKeyEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582791420));
	}

	public PrefixedToken FindFourthKeyEntry ()
	{
		return this.FindEntry (StringTable2.GetString (-582791406));
	}

	public void WriteTo (StringBuilder builder)
	{
		if (!string.IsNullOrEmpty (this.GetName ())) {
			builder.AppendLine (this.GetName ());
		}
		PrefixedToken[] array = this.GetEntries ();
		for (int i = 0; i < array.Length; i++) {
			PrefixedToken entry = array [i];
			entry.AppendTo (builder);
		}
	}

	public string BuildText ()
	{
		StringBuilder stringBuilder = new StringBuilder ();
		this.WriteTo (stringBuilder);
		return stringBuilder.ToString ();
	}

	public override string ToString ()
	{
		return this.BuildText ();
	}

	/// <summary>
	/// The first line becomes the name only when it starts with '@' and contains no ':'. Otherwise
	/// it is parsed as an entry, even when empty.
	/// </summary>
	public static Request Parse (string text)
	{
		if (string.IsNullOrEmpty (text)) {
			throw new ArgumentNullException (StringTable2.GetString (-582797526));
		}
		StringReader stringReader = new StringReader (text);
		string value = null;
		List<PrefixedToken> list = new List<PrefixedToken> ();
		string line = stringReader.ReadLine ();
		if (!string.IsNullOrEmpty (line) && line [0] == '@' && line.IndexOf (':') < 0) {
			value = line;
		} else {
			list.Add (new PrefixedToken (line));
		}
		while ((line = stringReader.ReadLine ()) != null) {
			list.Add (new PrefixedToken (line));
		}
		return new Request (value, list.ToArray ());
	}

	public static Request Create (string first, int value, string prefix, string last)
	{
		if (first == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582791400));
		}
		List<PrefixedToken> list = new List<PrefixedToken> ();
		list.Add (new PrefixedToken (StringTable2.GetString (-582791420), null, first));
		list.Add (new PrefixedToken (StringTable2.GetString (-582797173), null, value.ToString ()));
		// When last is empty, its entry and prefix are both left out.
		if (!string.IsNullOrEmpty (last)) {
			list.Add (new PrefixedToken (StringTable2.GetString (-582791406), prefix, last));
		}
		return new Request (null, list.ToArray ());
	}
}

internal class PlatformObject
{
	private WelmeVanPlatform platform;

	protected PlatformObject (WelmeVanPlatform platform)
	{
		if (platform == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582807778));
		}
		this.SetContext (platform);
	}

	protected WelmeVanPlatform GetContext ()
	{
		return this.platform;
	}

	private void SetContext (WelmeVanPlatform platform)
	{
		this.platform = platform;
	}

	internal bool IsSameContext (WelmeVanPlatform platform)
	{
		return this.GetContext () == platform;
	}
}

internal sealed class AchievementAdapter : PlatformObject, IAchievement
{
	private double progress;

	private string identifier;

	private bool isCompleted;

	private DateTime reportedDate;

	internal AchievementAdapter (WelmeVanPlatform platform, ArchiveItem record) : base (platform)
	{
		if (record != null) {
			this.id = record.Record ().GetId ();
			// The stored progress is multiplied by 100 to give a percentage, then clamped by the
			// setter.
			this.percentCompleted = record.Progress () * 100.0;
			this.completed = record.IsComplete ();
			this.lastReportedDate = record.Timestamp ();
		}
	}

	public void ReportProgress (Action<bool> callback)
	{
		if (this.GetContext ().GetGameInfo ().GetAchievementInfo (this.id) == null) {
			throw new InvalidOperationException (StringTable2.GetString (-582791581));
		}
		ArchiveItem record = this.GetContext ().GetUserService ().GetAchievement (this.id);
		if (record.IsComplete ()) {
			if (callback != null) {
				callback (true);
			}
			return;
		}
		// Maps the percentage onto the record's bounds. With lower 10, upper 110 and 25 percent:
		// 10 + 25 × 100 / 100 = 35.
		uint upper = record.Record ().GetUpperBound ();
		uint lower = record.Record ().GetLowerBound ();
		uint value = lower + (uint)(this.progress * (double)(upper - lower) / 100.0);
		IRecordStore store = this.GetContext ().GetMessageService ();
		store.ReadRecordAt (this.id, value);
		((INotifier)store).RaiseStatusChanged (callback);
		((INotifier)store).AddStatusChangedHandler (new EventHandler<ContextArgs<INotifier>> (this.OnStatusChanged));
		store.AddProgressChangedHandler (new EventHandler<ContextArgs<INotifier>> (this.OnStatusChanged));
		store.AddRecordChangedHandler (new EventHandler<ContextArgs<IRecordStore>> (this.OnRecordChanged));
		store.ReadRecord (this.id);
	}

	/// <summary>
	/// Called once per outcome. It removes all three handlers before invoking the callback, so a
	/// repeated event does not find this method still subscribed.
	/// </summary>
	private void Finish (IRecordStore store, bool success)
	{
		Action<bool> action = (Action<bool>)((INotifier)store).GetStatusState ();
		store.RemoveStatusChangedHandler (new EventHandler<ContextArgs<INotifier>> (this.OnStatusChanged));
		store.RemoveProgressChangedHandler (new EventHandler<ContextArgs<INotifier>> (this.OnStatusChanged));
		store.RemoveRecordChangedHandler (new EventHandler<ContextArgs<IRecordStore>> (this.OnRecordChanged));
		if (action != null) {
			action (success);
		}
	}

	/// <summary>
	/// A record change counts as success. Status or progress events count as failure.
	/// </summary>
	private void OnRecordChanged (object sender, ContextArgs<IRecordStore> args)
	{
		this.Finish (args.Item (), true);
	}

	private void OnStatusChanged (object sender, ContextArgs<INotifier> args)
	{
		this.Finish (args.Item () as IRecordStore, false);
	}

	public string id {
		get {
			return this.identifier;
		}
		set {
			this.identifier = value;
		}
	}

	public double percentCompleted {
		get {
			return this.progress;
		}
		// Values are clamped to the range 0 to 100.
		set {
			if (value < 0.0) {
				this.progress = 0.0;
				return;
			}
			if (value > 100.0) {
				this.progress = 100.0;
				return;
			}
			this.progress = value;
		}
	}

	public bool completed {
		get {
			return this.isCompleted;
		}
		private set {
			this.isCompleted = value;
		}
	}

	public bool hidden {
		get {
			return false;
		}
	}

	public DateTime lastReportedDate {
		get {
			return this.reportedDate;
		}
		private set {
			this.reportedDate = value;
		}
	}

	public override string ToString ()
	{
		return this.id;
	}
}

internal sealed class ImageLoader
{
	private string description;

	private Texture2D texture;

	private bool loaded;

	private bool loading;

	public ImageLoader (Assembly assembly, string resourceName)
	{
		// The 4×4 texture is a placeholder. LoadImage resizes it to the decoded image.
		this.SetTexture (new Texture2D (4, 4));
		this.description = StringTable2.GetString (-582791680);
		if (assembly != null && !string.IsNullOrEmpty (resourceName)) {
			using (Stream manifestResourceStream = assembly.GetManifestResourceStream (resourceName)) {
				if (manifestResourceStream == null) {
					throw new ArgumentException (StringTable2.GetString (-582782625), StringTable2.GetString (-582801640));
				}
				BinaryReader binaryReader = new BinaryReader (manifestResourceStream);
				try {
					ImageConversion.LoadImage (this.GetTexture (), binaryReader.ReadBytes ((int)manifestResourceStream.Length));
				} finally {
					((IDisposable)binaryReader).Dispose ();
				}
				this.description = StringTable2.GetString (-582791660) + resourceName;
			}
		}
	}

	public ImageLoader (Texture2D source)
	{
		if (source == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582791711));
		}
		this.SetTexture (new Texture2D (source.width, source.height));
		this.GetTexture ().SetPixels32 (source.GetPixels32 ());
		// Passing true rebuilds mipmaps for the copied pixels.
		this.GetTexture ().Apply (true);
		this.description = StringTable2.GetString (-582791693);
	}

	public ImageLoader (byte[] data)
	{
		this.SetTexture (new Texture2D (4, 4));
		this.description = StringTable2.GetString (-582791680);
		if (data != null) {
			ImageConversion.LoadImage (this.GetTexture (), data);
			this.description = StringTable2.GetString (-582791743);
		}
	}

	public ImageLoader ()
	{
		this.SetTexture (new Texture2D (4, 4));
		this.description = StringTable2.GetString (-582791724);
	}

	public Texture2D GetTexture ()
	{
		return this.texture;
	}

	private void SetTexture (Texture2D texture)
	{
		this.texture = texture;
	}

	public bool IsImageLoaded ()
	{
		return this.loaded;
	}

	private void SetLoaded (bool loaded)
	{
		this.loaded = loaded;
	}

	public bool IsImageLoading ()
	{
		return this.loading;
	}

	private void SetLoading (bool loading)
	{
		this.loading = loading;
	}

	public void BeginDownload (IResourceLocator locator, string url, int retryCount)
	{
		// A download already in progress makes later calls, including those with a null locator,
		// return without effect.
		if (this.IsImageLoading ()) {
			return;
		}
		if (locator == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582809618));
		}
		this.description = url;
		// An empty url only updates the description and starts nothing.
		if (!string.IsNullOrEmpty (url)) {
			this.SetLoading (true);
			ResourceFetcher fetcher = locator.FindResource (url);
			fetcher.Succeeded += new EventHandler<ResponseEventArgs2> (this.OnDownloaded);
			fetcher.Failed += new EventHandler<ResponseEventArgs2> (this.OnDownloadFailed);
			fetcher.SetRetryCount (retryCount);
			fetcher.Connect ();
		}
	}

	public void ApplyTexture (Texture2D source)
	{
		if (this.IsImageLoading ()) {
			return;
		}
		if (source == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582809688));
		}
		// SetPixels32 needs source to have the same pixel count as this texture.
		this.GetTexture ().SetPixels32 (source.GetPixels32 ());
		this.GetTexture ().Apply ();
		this.description = StringTable2.GetString (-582791743);
		this.SetLoaded (true);
	}

	internal bool CanBeLoaded (UserModel user)
	{
		return !this.IsImageLoaded () && !this.IsImageLoading () && user != null && user.HasLocation ();
	}

	private void OnDownloaded (object sender, ResponseEventArgs2 args)
	{
		// Both handlers are detached on either outcome, so a fetcher cannot call back into this
		// loader again.
		args.GetFetcher ().Succeeded -= new EventHandler<ResponseEventArgs2> (this.OnDownloaded);
		args.GetFetcher ().Failed -= new EventHandler<ResponseEventArgs2> (this.OnDownloadFailed);
		ImageConversion.LoadImage (this.GetTexture (), args.GetBytes ());
		this.SetLoaded (true);
		this.SetLoading (false);
	}

	private void OnDownloadFailed (object sender, ResponseEventArgs2 args)
	{
		args.GetFetcher ().Succeeded -= new EventHandler<ResponseEventArgs2> (this.OnDownloaded);
		args.GetFetcher ().Failed -= new EventHandler<ResponseEventArgs2> (this.OnDownloadFailed);
		this.SetLoading (false);
	}

	public override string ToString ()
	{
		if (!string.IsNullOrEmpty (this.description)) {
			return this.description;
		}
		return StringTable2.GetString (-582803610);
	}
}

internal sealed class AchievementDescription : PlatformObject, IAchievementDescription
{
	private readonly string identifier;

	private readonly ImageLoader loader;

	private bool showsAchievedImage;

	private readonly string achievedImageName;

	private readonly string unachievedImageName;

	private string titleText;

	private string descriptionText;

	private int pointValue;

	internal AchievementDescription (WelmeVanPlatform platform, RankEntry entry) : base (platform)
	{
		if (entry == null) {
			throw new ArgumentNullException (StringTable2.GetString (-582806856));
		}
		this.identifier = entry.GetId ();
		this.title = entry.GetDefaultQuery ();
		this.achievedDescription = entry.GetDefaultUrl ();
		// Points are the identifier value divided by 100 and truncated, so 1250 gives 12.
		this.points = (int)(entry.GetIdentifier ().GetValue () / 100.0);
		this.showsAchievedImage = this.IsAchieved ();
		this.achievedImageName = AchievementDescription.GetFileName (entry.GetResourcePath ());
		this.unachievedImageName = AchievementDescription.GetFileName (entry.GetDescription ());
		this.loader = new ImageLoader (AchievementDescription.LoadIcon (this.GetContext (), this.IsAchieved () ? this.achievedImageName : this.unachievedImageName, this.showsAchievedImage));
	}

	public string id {
		get {
			return this.identifier;
		}
		// Assigned values are ignored.
		set {
		}
	}

	public string title {
		get {
			return this.titleText;
		}
		private set {
			this.titleText = value;
		}
	}

	public Texture2D image {
		get {
			// Switches to the achieved icon the first time the achievement is found complete.
			// After that the flag stops further reloads.
			if (!this.showsAchievedImage && this.IsAchieved ()) {
				this.showsAchievedImage = true;
				this.loader.ApplyTexture (AchievementDescription.LoadIcon (this.GetContext (), this.achievedImageName, true));
			}
			return this.loader.GetTexture ();
		}
	}

	public string achievedDescription {
		get {
			return this.descriptionText;
		}
		private set {
			this.descriptionText = value;
		}
	}

	public string unachievedDescription {
		get {
			// Returns the same text as achievedDescription.
			return this.achievedDescription;
		}
	}

	public bool hidden {
		get {
			return false;
		}
	}

	public int points {
		get {
			return this.pointValue;
		}
		private set {
			this.pointValue = value;
		}
	}

	private bool IsAchieved ()
	{
		ArchiveItem record = this.GetContext ().GetUserService ().GetAchievement (this.identifier);
		return record != null && record.IsComplete ();
	}

	public override string ToString ()
	{
		return this.id;
	}

	private static Texture2D LoadResource (string name)
	{
		if (string.IsNullOrEmpty (name)) {
			return null;
		}
		string path = StringTable2.GetString (-582791639) + name;
		try {
			UnityEngine.Object @object = Resources.Load (path);
			return @object as Texture2D;
		} catch (Exception) {
			return null;
		}
	}

	private static Texture2D LoadIcon (WelmeVanPlatform platform, string name, bool achieved)
	{
		if (string.IsNullOrEmpty (name)) {
			return null;
		}
		Texture2D texture2D = AchievementDescription.LoadResource (name);
		// A missing resource falls back to a platform icon. The achievement icon is used when not
		// yet achieved, and the leaderboard icon when achieved.
		if (texture2D == null && platform != null) {
			if (!achieved) {
				return platform.GetAchievementIcon ();
			}
			return platform.GetLeaderboardIcon ();
		}
		return texture2D;
	}

	private static string GetFileName (string path)
	{
		return Path.GetFileNameWithoutExtension (path);
	}
}
