/*
 * Keeps a lazily built array of ArchiveItem entries for one PageSet and tracks when it was last
 * loaded, plus a version counter. Entries are fetched from the source on first access and later
 * replaced through ApplyUpdate, which merges incoming items by name and persists the collection
 * through CacheStore. Write stores the timestamp, the version and only the changed entries;
 * Subscribe reads those same keys back and rebuilds matching entries. A LastUpdate of
 * DateTime.MinValue marks a collection that has never loaded.
 */
using System;
using System.Reflection;
using Pridavex.CoreSocial.API.Model;

[DefaultMember("Item")]
internal sealed class EntryCollection : NamedObject, IEventSubscriber
{
	private ArchiveItem[] entries;

	private PageSet source;

	private DateTime lastUpdate;

	private int version;

	/// <summary>
	/// The base call runs before the body, so it has to accept a null client; the check below then
	/// throws.
	/// </summary>
	internal EntryCollection(PageSet plClient)
		: base((plClient != null) ? plClient.GetId() : null)
	{
		if (plClient == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582804070));
		}
		SetLastUpdate(DateTime.MinValue);
		SetVersion(0);
		SetSource(plClient);
	}

	public PageSet Source()
	{
		return source;
	}

	private void SetSource(PageSet value)
	{
		source = value;
	}

	public ArchiveItem[] Entries()
	{
		if (entries != null)
		{
			return entries;
		}
		// The array from WrapPages is cached in the field, and later calls return that same array
		// until Entries(value) replaces it.
		return entries = Source().WrapPages();
	}

	public void Entries(ArchiveItem[] value)
	{
		entries = value;
	}

	public DateTime LastUpdate()
	{
		return lastUpdate;
	}

	private void SetLastUpdate(DateTime value)
	{
		lastUpdate = value;
	}

	public bool NeedsRefresh()
	{
		if (!HasLoaded())
		{
			return true;
		}
		// Reads the field rather than Entries(), so the check never triggers a load; with no
		// cached array, only HasLoaded decides.
		if (entries != null)
		{
			ArchiveItem[] array = entries;
			foreach (ArchiveItem entry in array)
			{
				if (entry.IsModified())
				{
					return true;
				}
			}
		}
		return false;
	}

	public int CountActive()
	{
		int num = 0;
		ArchiveItem[] array = Entries();
		foreach (ArchiveItem entry in array)
		{
			if (entry.IsComplete())
			{
				num++;
			}
		}
		return num;
	}

	internal int Version()
	{
		return version;
	}

	private void SetVersion(int value)
	{
		version = value;
	}

	internal bool HasLoaded()
	{
		return LastUpdate() > DateTime.MinValue;
	}

	public ArchiveItem FindEntry(string name)
	{
		ArchiveItem[] array = Entries();
		foreach (ArchiveItem entry in array)
		{
			if (entry.Record().NameEquals(name))
			{
				return entry;
			}
		}
		return null;
	}

	public ArchiveItem GetEntry(string userId)
	{
		return FindEntry(userId);
	}

	public ArchiveItem GetAt(int ordinal)
	{
		// Out-of-range ordinals, negatives included, give null instead of an exception.
		if (ordinal < 0 || ordinal >= Entries().Length)
		{
			return null;
		}
		return Entries()[ordinal];
	}

	internal int IndexOfName(string name)
	{
		return IndexOfName(Entries(), name);
	}

	private static int IndexOfName(ArchiveItem[] users, string name)
	{
		int num = 0;
		foreach (ArchiveItem entry in users)
		{
			if (entry.Record().NameEquals(name))
			{
				return num;
			}
			num++;
		}
		return -1;
	}

	internal void ApplyUpdate(LocalizedAsset value, bool force, ArchiveItem[] values)
	{
		if (values != null)
		{
			ArchiveItem[] users = Entries();
			// MergeEntries returns the same reference when no incoming item matches, so this
			// reference comparison tells whether anything changed.
			ArchiveItem[] array = MergeEntries(users, values, false);
			if (array != users || force)
			{
				// Only a forced update stamps the time and bumps the version; an unforced merge
				// replaces entries and notifies but leaves both unchanged.
				if (force)
				{
					SetLastUpdate(DateTime.Now);
					SetVersion(Version() + 1);
				}
				Entries(array);
				NotifyChanged(value);
			}
		}
	}

	internal static ArchiveItem[] MergeEntries(ArchiveItem[] users, ArchiveItem[] values, bool inPlace)
	{
		if (users == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582807185));
		}
		if (values == null)
		{
			throw new ArgumentNullException(StringTable2.Get(-582807171));
		}
		ArchiveItem[] array = null;
		// This is copy-on-write: the first match clones users (unless inPlace), and later matches
		// write into that copy. For example, users [A,B,C] with values [B2] give a new array
		// [A,B2,C], while values [D] return users itself. Unmatched items are ignored, not
		// appended.
		foreach (ArchiveItem entry in values)
		{
			if (entry == null)
			{
				throw new ArgumentException(StringTable2.Get(-582807217));
			}
			int num = IndexOfName(users, entry.Record().GetId());
			if (num > -1)
			{
				if (array == null)
				{
					array = CloneEntries(users, inPlace);
				}
				array[num] = entry;
			}
		}
		return array ?? users;
	}

	private static ArchiveItem[] CloneEntries(ArchiveItem[] values, bool inPlace)
	{
		if (inPlace)
		{
			return values;
		}
		ArchiveItem[] array = new ArchiveItem[values.Length];
		values.CopyTo(array, 0);
		return array;
	}

	internal void NotifyChanged(LocalizedAsset value)
	{
		CacheStore.SaveConfig(this, value);
	}

	internal override void WriteData(ICommandSession value)
	{
	}

	internal override void ReadData(IValueBag value)
	{
	}

	internal override void Write(ICommandSession request)
	{
		// Nothing is written until entries have been loaded or set.
		if (entries == null)
		{
			return;
		}
		using (((IParameterBinder)request).BeginObject())
		{
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582807243), LastUpdate());
			((IKeyedBinder)request).BindNamed(StringTable2.Get(-582807280), Version());
			using (((IParameterBinder)request).BeginArray(StringTable2.Get(-582797742)))
			{
				ArchiveItem[] array = entries;
				foreach (ArchiveItem entry in array)
				{
					// Only entries reporting HasChanged are written, so the array holds a subset.
					if (entry.HasChanged())
					{
						entry.Write(request);
					}
				}
			}
		}
	}

	void IEventSubscriber.Subscribe(IValueBag data)
	{
		if (data != null && data.Contains(StringTable2.Get(-582807243)))
		{
			DateTime dateTime = data.Get(StringTable2.Get(-582807243)).AsDateTime();
			// Data older than the current LastUpdate is ignored; equal timestamps are still
			// applied.
			if (dateTime >= LastUpdate())
			{
				SetLastUpdate(dateTime);
				SetVersion(data.Get(StringTable2.Get(-582807280)).AsInt());
				int num;
				foreach (IValueBag current in data.Get(StringTable2.Get(-582797742)).AsList())
				{
					// Names not already present are skipped, so Subscribe never adds entries.
					num = IndexOfName(current.Get(StringTable2.Get(-582807009), (string)null).AsString());
					if (num >= 0)
					{
						entries[num] = new ArchiveItem(entries[num], current);
					}
				}
			}
		}
	}
}
