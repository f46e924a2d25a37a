using System;
using System.IO;
using System.Resources;

// The rest of the partial StringTable2 (StringTable2.cs holds the declared part): the accessor names its callers
// use, the caller flags, and the cache and reader helpers that GetString calls. The encrypted resource is absent, so
// the reader has nothing to read.
internal static partial class StringTable2 {
	[Flags]
	internal enum CallerFlags {
		None = 0,
		Reflection = 1,
		Missing = 2,
		Foreign = 4,
		Trusted = 8
	}

	internal static string art (int id)
	{
		return GetString (id);
	}

	internal static string Get (int id)
	{
		return GetString (id);
	}

	internal static string Lookup (int id)
	{
		return GetString (id);
	}

	internal sealed partial class StringCache {
		/// <summary>
		/// Open addressing on the id: a slot holds the id and its text, a free slot has no text.
		/// </summary>
		public string Lookup (int id)
		{
			int mask = slots.Length - 1;
			for (int i = id & mask; slots [i].Text != null; i = (i + 1) & mask) {
				if (slots [i].HashCode == id) {
					return slots [i].Text;
				}
			}
			return null;
		}

		public void Add (int id, string text)
		{
			if ((count + 1) * 2 > slots.Length) {
				CacheSlot[] old = slots;
				slots = new CacheSlot[old.Length * 2];
				count = 0;
				for (int j = 0; j < old.Length; j++) {
					if (old [j].Text != null) {
						Add (old [j].HashCode, old [j].Text);
					}
				}
			}
			int mask = slots.Length - 1;
			int i = id & mask;
			while (slots [i].Text != null && slots [i].HashCode != id) {
				i = (i + 1) & mask;
			}
			if (slots [i].Text == null) {
				count++;
			}
			slots [i].HashCode = id;
			slots [i].Text = text;
		}

		public int GetCount ()
		{
			return count;
		}
	}

	/// <summary>
	/// The encrypted resource does not ship, so there is never a stream to read: every read reports it missing.
	/// </summary>
	private sealed partial class ResourceReader {
		public Stream GetStream ()
		{
			return stream;
		}

		public short ReadInt16 ()
		{
			throw new MissingManifestResourceException ();
		}

		public int ReadInt32 ()
		{
			throw new MissingManifestResourceException ();
		}

		public byte[] ReadBytes (int count)
		{
			throw new MissingManifestResourceException ();
		}

		public void Close ()
		{
			if (stream != null) {
				stream.Close ();
			}
			stream = null;
		}
	}
}
