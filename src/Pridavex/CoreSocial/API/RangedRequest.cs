/*
 * Base class for paged loads that works out the previous and next LongRange from CurrentRange and
 * PageSize. Subclasses perform the actual load in StartLoadWithRange. A previous page exists
 * whenever the current range starts after 0, and it is clamped so it never starts below 0. Both
 * load methods throw InvalidOperationException when there is no range in that direction.
 */
using System;

internal abstract class RangedRequest : ScopedItemBase, INotifier, IDisposableState, IEventSource
{
	protected RangedRequest(WelmeVanPlatform platform)
		: base(platform)
	{
	}

	public bool HasMore()
	{
		// False when no range has been loaded; true only when the current range starts past the
		// first item.
		return CurrentRange() != null && CurrentRange().Start() > 0;
	}

	bool IEventSource.HasPreviousRange()
	{
		return HasMore();
	}

	LongRange IEventSource.PreviousRange()
	{
		if (HasMore())
		{
			// With page size 25, a start of 30 gives a previous range of (5, 25), and a start of
			// 10 is clamped to (0, 25).
			if (CurrentRange().Start() >= PageSize())
			{
				return new LongRange(CurrentRange().Start() - PageSize(), PageSize());
			}
			return new LongRange(0, PageSize());
		}
		return null;
	}

	LongRange IEventSource.NextRange()
	{
		if (HasNextRange())
		{
			// Moves forward one page; for example, a start of 25 with page size 25 gives (50, 25).
			return new LongRange(CurrentRange().Start() + PageSize(), PageSize());
		}
		return null;
	}

	void IEventSource.LoadPreviousRange()
	{
		if (!HasMore())
		{
			throw new InvalidOperationException(StringTable2.Lookup(-582783565));
		}
		StartLoadWithRange(((IEventSource)this).PreviousRange());
	}

	public void LoadNextRange()
	{
		if (!HasNextRange())
		{
			throw new InvalidOperationException(StringTable2.Lookup(-582783733));
		}
		StartLoadWithRange(((IEventSource)this).NextRange());
	}

	protected abstract void StartLoadWithRange(LongRange range);
}
