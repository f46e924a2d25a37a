/*
 * Holds one leaderboard definition: a key, a data string, a numeric board id and a filter kind.
 * Parse builds it from a definition string made of entries separated by ';', '|' or ','. Each
 * entry is a name=value or name:value pair. GetUserScope and GetTimeScope turn the filter kind
 * into Unity's scope enums for the Leaderboard that consumes them. MatchesKey compares keys
 * ignoring case.
 */
using System;
using System.Text;
using UnityEngine.SocialPlatforms;

internal sealed partial class LeaderboardQuery
{
	private string boardKey;

	private string boardData;

	private uint boardIdValue;

	private LeaderboardQuery.FilterKind filterKind;

	/// <summary>
	/// Any of these characters ends an entry, and Parse drops the empty entries that doubled
	/// separators produce.
	/// </summary>
	private static readonly char[] EntrySeparators = new char[]
	{
		';',
		'|',
		','
	};

	/// <summary>
	/// Either character splits a name from its value, so an entry that holds both, or holds one
	/// twice, yields three parts and is rejected.
	/// </summary>
	private static readonly char[] KeyValueSeparators = new char[]
	{
		'=',
		':'
	};

	public LeaderboardQuery(string key, string data, uint boardId, LeaderboardQuery.FilterKind kind)
	{
		// An empty key is rejected with ArgumentNullException, the same as null.
		if (string.IsNullOrEmpty(key))
		{
			throw new ArgumentNullException(StringTable2.GetString(-582797173));
		}
		this.SetBoardKey(key);
		this.SetBoardData(data);
		this.SetBoardIdValue(boardId);
		this.SetFilterKind(kind);
	}

	public string GetBoardKey()
	{
		return this.boardKey;
	}

	private void SetBoardKey(string value)
	{
		this.boardKey = value;
	}

	public string GetBoardData()
	{
		return this.boardData;
	}

	private void SetBoardData(string value)
	{
		this.boardData = value;
	}

	public uint GetBoardIdValue()
	{
		return this.boardIdValue;
	}

	private void SetBoardIdValue(uint value)
	{
		this.boardIdValue = value;
	}

	public LeaderboardQuery.FilterKind GetFilterKind()
	{
		return this.filterKind;
	}

	private void SetFilterKind(LeaderboardQuery.FilterKind value)
	{
		this.filterKind = value;
	}

	public UserScope GetUserScope()
	{
		// Only the two friends kinds give FriendsOnly; GlobalToday and any unlisted value give
		// Global.
		switch (this.GetFilterKind())
		{
		case LeaderboardQuery.FilterKind.FriendsAllTime:
		case LeaderboardQuery.FilterKind.FriendsToday:
			return UserScope.FriendsOnly;
		case LeaderboardQuery.FilterKind.GlobalToday:
		default:
			return UserScope.Global;
		}
	}

	public TimeScope GetTimeScope()
	{
		// Unlisted kinds fall back to AllTime.
		switch (this.GetFilterKind())
		{
		case LeaderboardQuery.FilterKind.GlobalAllTime:
		case LeaderboardQuery.FilterKind.FriendsAllTime:
			return TimeScope.AllTime;
		case LeaderboardQuery.FilterKind.GlobalToday:
		case LeaderboardQuery.FilterKind.FriendsToday:
			return TimeScope.Today;
		default:
			return TimeScope.AllTime;
		}
	}

	internal bool MatchesKey(string key)
	{
		// Both null counts as a match and a single null as no match. The constructor forbids a
		// null stored key, so in practice only a null argument reaches these branches.
		if (key == null && this.GetBoardKey() == null)
		{
			return true;
		}
		if ((key != null && this.GetBoardKey() == null) || (key == null && this.GetBoardKey() != null))
		{
			return false;
		}
		return string.Compare(this.GetBoardKey(), key, StringComparison.OrdinalIgnoreCase) == 0;
	}

	public static LeaderboardQuery Parse(string key, string definition)
	{
		// An empty definition gives the defaults: the table data string, board id 0 and
		// GlobalAllTime. A null or empty key is replaced by a table string, and any other key is
		// lowercased.
		if (string.IsNullOrEmpty(definition))
		{
			return new LeaderboardQuery(string.IsNullOrEmpty(key) ? StringTable2.GetString(-582803610) : key.ToLowerInvariant(), StringTable2.GetString(-582791860), 0u, LeaderboardQuery.FilterKind.GlobalAllTime);
		}
		string data = StringTable2.GetString(-582791860);
		uint boardId = 0u;
		LeaderboardQuery.FilterKind kind = LeaderboardQuery.FilterKind.GlobalAllTime;
		// For example, "x=1|y:2" splits into "x=1" and "y:2", and each of those splits into two
		// parts.
		string[] entries = definition.Split(LeaderboardQuery.EntrySeparators, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < entries.Length; i++)
		{
			string entry = entries[i];
			string[] pair = entry.Split(LeaderboardQuery.KeyValueSeparators);
			// An entry such as "abc" (one part) or "a=b:c" (three parts) throws
			// ArgumentOutOfRangeException.
			if (pair.Length != 2)
			{
				throw new ArgumentOutOfRangeException(StringTable2.GetString(-582802429), StringTable2.GetString(-582791902) + entry + StringTable2.GetString(-582791936) + definition + StringTable2.GetString(-582799256));
			}
			string name;
			// Names are lowercased before matching and unrecognized names are ignored. When a name
			// repeats, its last value wins.
			if ((name = pair[0].ToLowerInvariant()) != null)
			{
				if (!(name == StringTable2.GetString(-582804298)))
				{
					if (!(name == StringTable2.GetString(-582808991)))
					{
						if (name == StringTable2.GetString(-582789789))
						{
							kind = LeaderboardQuery.ParseFilterKind(pair[1].ToLowerInvariant(), definition);
						}
					}
					else if (!uint.TryParse(pair[1], out boardId))
					{
						throw new ArgumentOutOfRangeException(StringTable2.GetString(-582802429), StringTable2.GetString(-582791958) + pair[1] + StringTable2.GetString(-582791986) + definition + StringTable2.GetString(-582799256));
					}
				}
				else
				{
					// The data value is kept exactly as written, without lowercasing.
					data = pair[1];
				}
			}
		}
		return new LeaderboardQuery(string.IsNullOrEmpty(key) ? StringTable2.GetString(-582803610) : key.ToLowerInvariant(), data, boardId, kind);
	}

	private static LeaderboardQuery.FilterKind ParseFilterKind(string value, string definition)
	{
		// The value arrives lowercased and is compared exactly. Each kind accepts two spellings,
		// or four for GlobalToday, and kinds are checked in this order.
		if (LeaderboardQuery.IsMatch(StringTable2.GetString(-582803563), value) || LeaderboardQuery.IsMatch(StringTable2.GetString(-582803610), value))
		{
			return LeaderboardQuery.FilterKind.GlobalAllTime;
		}
		if (LeaderboardQuery.IsMatch(StringTable2.GetString(-582803600), value) || LeaderboardQuery.IsMatch(StringTable2.GetString(-582803646), value))
		{
			return LeaderboardQuery.FilterKind.FriendsAllTime;
		}
		if (LeaderboardQuery.IsMatch(StringTable2.GetString(-582792027), value) || LeaderboardQuery.IsMatch(StringTable2.GetString(-582792006), value))
		{
			return LeaderboardQuery.FilterKind.FriendsToday;
		}
		if (LeaderboardQuery.IsMatch(StringTable2.GetString(-582803635), value) || LeaderboardQuery.IsMatch(StringTable2.GetString(-582803618), value) || LeaderboardQuery.IsMatch(StringTable2.GetString(-582803672), value) || LeaderboardQuery.IsMatch(StringTable2.GetString(-582803663), value))
		{
			return LeaderboardQuery.FilterKind.GlobalToday;
		}
		// A value that matches none of the spellings throws, naming both the value and the whole
		// definition.
		throw new ArgumentOutOfRangeException(StringTable2.GetString(-582802429), StringTable2.GetString(-582792054) + value + StringTable2.GetString(-582792081) + definition + StringTable2.GetString(-582799256));
	}

	private static bool IsMatch(string expected, string value)
	{
		// Uses an invariant-culture comparison that is case-sensitive, so case folding has to
		// happen before this call.
		return string.Compare(expected, value, StringComparison.InvariantCulture) == 0;
	}
}
