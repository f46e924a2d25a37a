/*
 * Holds a ranked entry with a value range, a rank, a Money value and text paths, built from
 * explicit arguments, a record or a value bag. The two path builders derive the paths from the
 * name, and URL and query text need an owning PageSet set through SetOwner. GetProgressPercent
 * places a value within the range, and CompareTo orders entries by rank. Entries can be read from
 * a bag, but writing to a session throws.
 */
using System;

internal sealed class RankEntry : NamedObject, IComparable<RankEntry>
{
    private PageSet   _owner;
    private LongRange _bounds;
    private int       _rank;
    private Money     _identifier;
    private string    _resourcePath;
    private string    _displayName;
    private string    _description;
    private string    _category;

    /// <summary>
    /// bounds and money are required and throw ArgumentNullException when null; the identifier
    /// string becomes the base name, while the Money value is stored in _identifier.
    /// </summary>
    internal RankEntry(string identifier, LongRange bounds, int rank, Money money, string resourcePath, string displayName, string description, string category) : base(identifier)
    {
        if (bounds == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582805775));
        }
        if (money == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582805820));
        }

        this.SetBounds(bounds);
        this.SetRank(rank);
        this.SetIdentifier(money);
        this.SetResourcePath(resourcePath);
        this.SetDisplayName(displayName);
        this.SetDescription(description);
        this.SetCategory(category);
    }

    /// <summary>
    /// Fills the resource path and description from the two path builders and leaves the display
    /// name and category null.
    /// </summary>
    internal RankEntry(string identifier, LongRange bounds, int rank, Money money)
        : this(identifier, bounds, rank, money, BuildPrimaryPath(identifier), (string)null, BuildSecondaryPath(identifier), (string)null)
    {
    }

    internal RankEntry(IRecordValue record) : this(record, 0, true)
    {
    }

    internal RankEntry(IRecordValue record, int rank, bool includeExtendedData)
        : base(((IRecordIndexer)record).GetIndexedChild(StringTable2.art(-582805807), (string)null).__nb65a30136139b9a17afc757b())
    {
        this.InitializeFromRecord(record);
        this.ApplyInitialRank(rank, includeExtendedData);
    }

    internal RankEntry(IValueBag values) : this(values, 0, true)
    {
    }

    internal RankEntry(IValueBag values, int rank, bool includeExtendedData)
        : base(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582805807), (string)null).__nbc1cd1113cdeb30ac7da2e22(), values)
    {
        this.ApplyInitialRank(rank, includeExtendedData);
    }

    /// <summary>
    /// The rank argument applies only when it is positive and no rank came from the data: rank 3
    /// with a stored rank of 5 keeps 5, and with a stored 0 it becomes 3. Without extended data,
    /// the resource path and description are cleared after loading.
    /// </summary>
    private void ApplyInitialRank(int rank, bool includeExtendedData)
    {
        if (rank > 0 && this.GetRank() == 0)
        {
            this.SetRank(rank);
        }
        if (!includeExtendedData)
        {
            this.SetResourcePath(null);
            this.SetDescription(null);
        }
    }

    internal PageSet GetOwner()
    {
        return _owner;
    }

    internal void SetOwner(PageSet value)
    {
        _owner = value;
    }

    internal string GetTypeTag()
    {
        return StringTable2.art(-582805850);
    }

    public LongRange GetBounds()
    {
        return _bounds;
    }

    private void SetBounds(LongRange value)
    {
        _bounds = value;
    }

    public int GetRank()
    {
        return _rank;
    }

    private void SetRank(int value)
    {
        _rank = value;
    }

    public Money GetIdentifier()
    {
        return _identifier;
    }

    private void SetIdentifier(Money value)
    {
        _identifier = value;
    }

    public uint GetUpperBound()
    {
        return (uint)GetBounds().End();
    }

    public uint GetLowerBound()
    {
        return (uint)GetBounds().Begin();
    }

    public string GetResourcePath()
    {
        return _resourcePath;
    }

    private void SetResourcePath(string value)
    {
        _resourcePath = value;
    }

    public string GetDisplayName()
    {
        return _displayName;
    }

    private void SetDisplayName(string value)
    {
        _displayName = value;
    }

    public string GetDescription()
    {
        return _description;
    }

    private void SetDescription(string value)
    {
        _description = value;
    }

    public string GetCategory()
    {
        return _category;
    }

    private void SetCategory(string value)
    {
        _category = value;
    }

    internal static string BuildPrimaryPath(string identifier)
    {
        return StringTable2.art(-582805838) + identifier + StringTable2.art(-582805825);
    }

    internal static string BuildSecondaryPath(string identifier)
    {
        return StringTable2.art(-582805838) + identifier + StringTable2.art(-582805869);
    }

    internal static string GetKindTagA()
    {
        return StringTable2.art(-582805915);
    }

    internal static string GetKindTagB()
    {
        return StringTable2.art(-582805942);
    }

    public string GetDefaultUrl()
    {
        return BuildUrl(null);
    }

    public string GetDefaultQuery()
    {
        return BuildQuery(null);
    }

    internal string GetSignature()
    {
        return StringTable.MakeNameKey(__nfc2816b2bacc0563f3ec3d51());
    }

    internal string GetChecksum()
    {
        return StringTable.MakeValueKey(__nfc2816b2bacc0563f3ec3d51());
    }

    /// <summary>
    /// Needs an owner, and without SetOwner it throws InvalidOperationException; the owner resolves
    /// the text with the signature key, and BuildQuery does the same with the checksum key.
    /// </summary>
    internal string BuildUrl(string optionalData)
    {
        if (GetOwner() == null)
        {
            throw new InvalidOperationException(StringTable2.art(-582805975));
        }
        return GetOwner().ResolveString(optionalData, GetSignature());
    }

    internal string BuildQuery(string optionalData)
    {
        if (GetOwner() == null)
        {
            throw new InvalidOperationException(StringTable2.art(-582805975));
        }
        return GetOwner().ResolveString(optionalData, GetChecksum());
    }

    internal bool ReachedUpperBound(uint value)
    {
        return value >= GetUpperBound();
    }

    internal bool IsWithinBounds(uint value)
    {
        return GetBounds().Contains(value);
    }

    /// <summary>
    /// Returns a fraction from 0 to 1, truncated down to two decimals. The first two checks
    /// guarantee lower &lt; value &lt; upper, so the unsigned subtractions cannot wrap. For
    /// example, bounds 100 to 300 with value 250 give 150*100/200 = 75, then 0.75; value 101 with
    /// bounds 100 to 400 gives 0.33, truncated to 0, so 0.0.
    /// </summary>
    internal double GetProgressPercent(uint value)
    {
        if (value >= GetUpperBound())
        {
            return 1.0;
        }
        else if (value <= GetLowerBound())
        {
            return 0.0;
        }
        else if (GetLowerBound() == GetUpperBound())
        {
            return 1.0;
        }
        else
        {
            return ((int)((value - GetLowerBound()) * 100.0 / (GetUpperBound() - GetLowerBound()))) / 100.0;
        }
    }

    /// <summary>
    /// Calls GetDefaultQuery, so it also throws when no owner is set; an empty query ends with
    /// different fixed text, and a non-empty query is appended.
    /// </summary>
    public override string ToString()
    {
        string query = GetDefaultQuery();
        if (string.IsNullOrEmpty(query))
        {
            return StringTable2.art(-582806042) + __nfc2816b2bacc0563f3ec3d51() + StringTable2.art(-582797856);
        }
        else
        {
            return StringTable2.art(-582806042) + __nfc2816b2bacc0563f3ec3d51() + StringTable2.art(-582806032) + GetDefaultQuery();
        }
    }

    /// <summary>
    /// Sets the bounds, with default text for a missing key, and the rank, display name and
    /// category from the record, and rebuilds both paths from the name. The Money key is required,
    /// and without it InvalidOperationException is thrown after the other fields are already set.
    /// </summary>
    internal void InitializeFromRecord(IRecordValue record)
    {
        IRecordIndexer indexer = (IRecordIndexer)record;

        SetBounds(LongRange.Parse(indexer.GetIndexedChild(StringTable2.art(-582805775), StringTable2.art(-582806017)).__nb65a30136139b9a17afc757b()));
        SetRank(indexer.GetIndexedChild(StringTable2.art(-582806072), 0).__n8d3dbe2c8b2baa9fdda0df24());
        SetResourcePath(BuildPrimaryPath(__nfc2816b2bacc0563f3ec3d51()));
        SetDisplayName(indexer.GetIndexedChild(StringTable2.art(-582806055), (string)null).__nb65a30136139b9a17afc757b());
        SetDescription(BuildSecondaryPath(__nfc2816b2bacc0563f3ec3d51()));
        SetCategory(indexer.GetIndexedChild(StringTable2.art(-582806093), (string)null).__nb65a30136139b9a17afc757b());

        if (indexer.__na6d96786030d7ff2eafb7fbf(StringTable2.art(-582806133)))
        {
            SetIdentifier(new Money(indexer.__na6d96786030d7ff2eafb7fbf(StringTable2.art(-582806133))));
            return;
        }
        throw new InvalidOperationException(StringTable2.art(-582806119));
    }

    /// <summary>
    /// Bounds, display name and category are each read from a primary key, falling back to a second
    /// key with a default (0 for the bounds). If the display name or category is still null and the
    /// bag has a non-empty name value, both are replaced with text built around that name, even the
    /// one that was found. The Money value comes from the first of two keys present; with neither,
    /// InvalidOperationException is thrown.
    /// </summary>
    internal override void __n2c7cb0a2f44687add4f29907(IValueBag values)
    {
        SetBounds(new LongRange(
            GetValueWithFallback(values, StringTable2.art(-582806206), StringTable2.art(-582806189), 0u).__nbc1cd1113cdeb30ac7da2e22(),
            GetValueWithFallback(values, StringTable2.art(-582805775), StringTable2.art(-582806239), 0u).__nbc1cd1113cdeb30ac7da2e22()));
        SetRank(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582806072), 0).__nbc1cd1113cdeb30ac7da2e22());
        SetResourcePath(BuildPrimaryPath(__nfc2816b2bacc0563f3ec3d51()));
        SetDescription(BuildSecondaryPath(__nfc2816b2bacc0563f3ec3d51()));
        SetDisplayName(GetValueWithFallback(values, StringTable2.art(-582806055), StringTable2.art(-582806219), (string)null).__nbc1cd1113cdeb30ac7da2e22());
        SetCategory(GetValueWithFallback(values, StringTable2.art(-582806093), StringTable2.art(-582806259), (string)null).__nbc1cd1113cdeb30ac7da2e22());

        if (GetDisplayName() == null || GetCategory() == null)
        {
            string identifier = values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582797173), (string)null).__nbc1cd1113cdeb30ac7da2e22();
            if (!string.IsNullOrEmpty(identifier))
            {
                SetDisplayName(string.Concat(StringTable2.art(-582807523), StringTable2.art(-582806293), identifier, StringTable2.art(-582806278)));
                SetCategory(string.Concat(StringTable2.art(-582807523), StringTable2.art(-582806293), identifier, StringTable2.art(-582806306)));
            }
        }

        if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582806133)))
        {
            SetIdentifier(new Money(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582806133))));
            return;
        }
        if (values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582806400)))
        {
            SetIdentifier(new Money(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582806400))));
            return;
        }
        throw new InvalidOperationException(StringTable2.art(-582806119));
    }

    /// <summary>
    /// Returns the primary key's value when present, and otherwise the fallback key's value with
    /// the default; the two overloads differ only in the default's type.
    /// </summary>
    private IValueBag GetValueWithFallback(IValueBag values, string key, string fallbackKey, uint defaultValue)
    {
        if (values.__nbc1cd1113cdeb30ac7da2e22(key))
        {
            return values.__nbc1cd1113cdeb30ac7da2e22(key);
        }
        return values.__nbc1cd1113cdeb30ac7da2e22(fallbackKey, defaultValue);
    }

    private IValueBag GetValueWithFallback(IValueBag values, string key, string fallbackKey, string defaultValue)
    {
        if (values.__nbc1cd1113cdeb30ac7da2e22(key))
        {
            return values.__nbc1cd1113cdeb30ac7da2e22(key);
        }
        return values.__nbc1cd1113cdeb30ac7da2e22(fallbackKey, defaultValue);
    }

    /// <summary>
    /// Always throws, so a RankEntry cannot be written to a command session.
    /// </summary>
    internal override void __n2c7cb0a2f44687add4f29907(ICommandSession session)
    {
        throw new InvalidOperationException(StringTable2.art(-582806377));
    }

    /// <summary>
    /// Null sorts before any entry; otherwise the rank difference orders by ascending rank, so
    /// ranks 2 and 5 give -3.
    /// </summary>
    public int CompareTo(RankEntry other)
    {
        if (other == null)
        {
            return 1;
        }
        return GetRank() - other.GetRank();
    }
}
