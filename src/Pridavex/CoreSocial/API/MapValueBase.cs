/*
 * Keeps a string-keyed dictionary of IValueBag entries and exposes it through IValueBag. The
 * scalar getters throw InvalidOperationException, while the count, key, entry and lookup members
 * read the dictionary directly. GetDictionary hands that same dictionary to subclasses such as
 * MapValue, which write into it, so readers see their changes at once. The GetOrDefault overloads
 * return the stored entry when the name exists, and otherwise wrap the default in a new value
 * object whose type depends on the overload; the map itself is never changed. GetObject turns the
 * tree into nested plain dictionaries, and ToString writes the entries through a DateTimeTicks
 * writer.
 */
using System;
using System.Collections.Generic;

internal class MapValueBase : IMessageHandler, IValueBag
{
    /// <summary>
    /// Assigned once in a constructor and never replaced; the one constructor path that would leave
    /// it unset throws instead.
    /// </summary>
    private readonly Dictionary<string, IValueBag> items;

    /// <summary>
    /// Each value is cast to IValueBag, so a value of another type throws InvalidCastException
    /// partway through the loop, while a null value is stored as null.
    /// </summary>
    public MapValueBase(Dictionary<string, object> values)
    {
        this.items = new Dictionary<string, IValueBag>();
        foreach (KeyValuePair<string, object> entry in values)
        {
            this.items.Add(entry.Key, (IValueBag)entry.Value);
        }
    }

    /// <summary>
    /// Only true is accepted; false throws ArgumentOutOfRangeException with messages taken from
    /// StringTable2.
    /// </summary>
    protected MapValueBase(bool create)
    {
        if (create)
        {
            this.items = new Dictionary<string, IValueBag>();
            return;
        }
        throw new ArgumentOutOfRangeException(StringTable2.art(-582802817), StringTable2.art(-582802871));
    }

    /// <summary>
    /// Used by Clone: the copied dictionary holds the same value references, so the clone shares
    /// each child, but adding or removing keys on one map does not affect the other.
    /// </summary>
    private MapValueBase(Dictionary<string, IValueBag> values)
    {
        this.items = new Dictionary<string, IValueBag>(values);
    }

    /// <summary>
    /// Returns the live dictionary itself, which is how MapValue writes entries that every
    /// IValueBag reader then sees.
    /// </summary>
    protected internal Dictionary<string, IValueBag> GetDictionary()
    {
        return this.items;
    }

    string IValueBag.GetString()
    {
        throw new InvalidOperationException();
    }

    int IValueBag.GetInt32()
    {
        throw new InvalidOperationException();
    }

    uint IValueBag.GetUInt32()
    {
        throw new InvalidOperationException();
    }

    long IValueBag.GetInt64()
    {
        throw new InvalidOperationException();
    }

    ulong IValueBag.GetUInt64()
    {
        throw new InvalidOperationException();
    }

    float IValueBag.GetSingle()
    {
        throw new InvalidOperationException();
    }

    double IValueBag.GetDouble()
    {
        throw new InvalidOperationException();
    }

    public decimal GetDecimal()
    {
        throw new InvalidOperationException();
    }

    DateTime IValueBag.GetDateTime()
    {
        throw new InvalidOperationException();
    }

    TimeSpan IValueBag.GetTimeSpan()
    {
        throw new InvalidOperationException();
    }

    bool IValueBag.GetBoolean()
    {
        throw new InvalidOperationException();
    }

    Guid IValueBag.GetGuid()
    {
        throw new InvalidOperationException();
    }

    bool IValueBag.IsList()
    {
        return false;
    }

    bool IValueBag.IsText()
    {
        return false;
    }

    bool IValueBag.IsEmpty()
    {
        return true;
    }

    bool IValueBag.IsNull()
    {
        return true;
    }

    public bool IsReadOnly()
    {
        return false;
    }

    /// <summary>
    /// Converts recursively through each entry's own GetObject, so a nested MapValueBase comes back
    /// as a nested Dictionary&lt;string, object&gt;; a null entry throws NullReferenceException.
    /// </summary>
    object IValueBag.GetObject()
    {
        Dictionary<string, object> result = new Dictionary<string, object>();
        foreach (KeyValuePair<string, IValueBag> entry in this.items)
        {
            result.Add(entry.Key, entry.Value.GetObject());
        }
        return result;
    }

    public DateTime GetDateTime(TimestampFormat format)
    {
        throw new InvalidOperationException();
    }

    object IValueBag.GetObject(Type type)
    {
        return ValueConverter.ConvertValue(this, type);
    }

    int IValueBag.GetCount()
    {
        return this.items.Count;
    }

    /// <summary>
    /// Walks the keys in the dictionary's enumeration order, counting index down, so each lookup
    /// costs time in proportion to the index. With keys a, b and c, index 2 reaches zero on c and
    /// returns its value.
    /// </summary>
    IValueBag IValueBag.GetItem(int index)
    {
        if (index < 0 || index >= this.items.Keys.Count)
        {
            throw new IndexOutOfRangeException(StringTable2.art(-582802925));
        }
        IEnumerator<string> enumerator = this.items.Keys.GetEnumerator();
        while (enumerator.MoveNext())
        {
            string key = enumerator.Current;
            if (index == 0)
            {
                return this.items[key];
            }
            index--;
        }
        throw new InvalidOperationException();
    }

    int IValueBag.GetLength()
    {
        return this.items.Count;
    }

    /// <summary>
    /// Unlike the GetOrDefault overloads, a missing name throws KeyNotFoundException here.
    /// </summary>
    IValueBag IValueBag.GetItem(string name)
    {
        return this.items[name];
    }

    /// <summary>
    /// Falls back to defaultValue, which may itself be null, so the result can be null.
    /// </summary>
    IValueBag IValueBag.GetOrDefault(string name, IValueBag defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        if (defaultValue != null)
        {
            return defaultValue;
        }
        return null;
    }

    IValueBag IValueBag.GetOrDefault(string name, string defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new TextValue(defaultValue);
    }

    /// <summary>
    /// With parse set, the default text goes to a new JsonParser and its result replaces the
    /// TextValue; the map is still left untouched.
    /// </summary>
    IValueBag IValueBag.GetOrDefault(string name, string defaultValue, bool parse)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        if (!parse)
        {
            return new TextValue(defaultValue);
        }
        JsonParser parser = new JsonParser();
        return parser.Parse(defaultValue);
    }

    IValueBag IValueBag.GetOrDefault(string name, int defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new IntegerValue3(defaultValue);
    }

    /// <summary>
    /// The default is cast to int in the default unchecked context, so 3000000000 is returned as
    /// -1294967296.
    /// </summary>
    IValueBag IValueBag.GetOrDefault(string name, uint defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new IntegerValue3((int)defaultValue);
    }

    IValueBag IValueBag.GetOrDefault(string name, long defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new ValueBase(defaultValue);
    }

    /// <summary>
    /// The ulong default is cast to long in the same way, so 18446744073709551615 is returned as
    /// -1.
    /// </summary>
    IValueBag IValueBag.GetOrDefault(string name, ulong defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new ValueBase((long)defaultValue);
    }

    IValueBag IValueBag.GetOrDefault(string name, float defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new SingleValue(defaultValue);
    }

    IValueBag IValueBag.GetOrDefault(string name, double defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new DoubleValue3(defaultValue);
    }

    public IValueBag GetOrDefault(string name, decimal defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new DecimalValue4(defaultValue);
    }

    IValueBag IValueBag.GetOrDefault(string name, DateTime defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new ValueBase(defaultValue, TimestampFormat.Default);
    }

    IValueBag IValueBag.GetOrDefault(string name, DateTime defaultValue, TimestampFormat format)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new ValueBase(defaultValue, format);
    }

    IValueBag IValueBag.GetOrDefault(string name, TimeSpan defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new ValueBase(defaultValue);
    }

    IValueBag IValueBag.GetOrDefault(string name, Guid defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new TextValue(defaultValue);
    }

    IValueBag IValueBag.GetOrDefault(string name, bool defaultValue)
    {
        IValueBag found;
        if (this.items.TryGetValue(name, out found))
        {
            return found;
        }
        return new BooleanValue2(defaultValue);
    }

    bool IValueBag.ContainsKey(string name)
    {
        return this.items.ContainsKey(name);
    }

    ICollection<string> IValueBag.GetKeys()
    {
        return this.items.Keys;
    }

    IEnumerable<KeyValuePair<string, IValueBag>> IValueBag.GetEntries()
    {
        return this.items;
    }

    bool IValueBag.Contains()
    {
        return false;
    }

    /// <summary>
    /// Casts this instance to IRecordBuilder, which MapValue implements; an object whose type lacks
    /// that interface throws InvalidCastException.
    /// </summary>
    IRecordBuilder IValueBag.AsBuilder()
    {
        return (IRecordBuilder)this;
    }

    /// <summary>
    /// Builds a node through ValueFactory2.CreateNode from this map, whereas Clone returns a plain
    /// MapValueBase over a copied dictionary.
    /// </summary>
    IRecordBuilder IValueBag.Duplicate()
    {
        return ValueFactory2.CreateNode(this);
    }

    IValueBag IValueBag.Clone()
    {
        return new MapValueBase(this.items);
    }

    /// <summary>
    /// ValueConverter.ParseBool turns the format into the indentation flag. Whether the format
    /// equals a fixed StringTable2 entry is passed to the writer's buz before the entries are
    /// bound. The using block disposes the writer only after its text has been read.
    /// </summary>
    public string ToString(string format)
    {
        bool indented = ValueConverter.ParseBool(format);
        using (DateTimeTicks writer = new DateTimeTicks(indented))
        {
            writer.buz(format == StringTable2.art(-582802933));
            writer.Bind(this.items);
            return writer.ToString();
        }
    }

    IEnumerable<IValueBag> IValueBag.GetValues()
    {
        return this.items.Values;
    }

    /// <summary>
    /// Casts the session to IParameterBinder and binds the live dictionary; a session of any other
    /// type throws InvalidCastException.
    /// </summary>
    void IMessageHandler.__n7b61ac81a49388edbff00ec3(ICommandSession session)
    {
        ((IParameterBinder)session).Bind(this.items);
    }

    /// <summary>
    /// Passes a null format to ToString(string).
    /// </summary>
    public override string ToString()
    {
        return this.ToString(null);
    }
}
