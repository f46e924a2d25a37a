/// <summary>
/// Holds an ordered, list-backed collection of unnamed record values and exposes it through both
/// IRecordValue and IRecordIndexer. Every add path ends in Append, which stores the new child and
/// returns it so a caller can go on filling a nested group or array. The indexer's AddValue,
/// AddChild and AddArray overloads accept only a null or empty key and then forward to the matching
/// IRecordValue add method. Any real key throws InvalidOperationException, as do all keyed lookups
/// and the scalar As* conversions.
/// </summary>
internal sealed class ArrayValue : IRecordIndexer, IRecordValue
{
    private readonly string name;
    /// <summary>
    /// Children in insertion order. Each child built here gets a null name, so position, not key,
    /// identifies it.
    /// </summary>
    private readonly System.Collections.Generic.List<IRecordValue> items;

    public ArrayValue(string name)
    {
        this.name = name;
        this.items = new System.Collections.Generic.List<IRecordValue>();
    }

    string IRecordValue.Name()
    {
        return this.name;
    }

    bool IRecordValue.IsCollection()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsArray()
    {
        return true;
    }

    int IRecordValue.AsInt()
    {
        throw new System.InvalidOperationException();
    }

    string IRecordValue.AsString()
    {
        throw new System.InvalidOperationException();
    }

    double IRecordValue.AsDouble()
    {
        throw new System.InvalidOperationException();
    }

    byte[] IRecordValue.AsBytes()
    {
        throw new System.InvalidOperationException();
    }

    System.DateTime IRecordValue.AsDateTime()
    {
        throw new System.InvalidOperationException();
    }

    bool IRecordValue.AsBool()
    {
        throw new System.InvalidOperationException();
    }

    ValueKind IRecordValue.Kind()
    {
        return ValueKind.Array;
    }

    /// <summary>
    /// Count and Length both report the number of children, so indexer callers and value callers
    /// see the same size.
    /// </summary>
    int IRecordIndexer.Count()
    {
        return this.items.Count;
    }

    IRecordValue IRecordIndexer.GetChild(string key)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string key, int value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string key, string value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string key, double value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string key, byte[] value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string key, System.DateTime value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string key, bool value)
    {
        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// Key queries do not throw here: Keys and Entries return null and ContainsKey returns false,
    /// so a caller walking a generic record must check for null before enumerating.
    /// </summary>
    System.Collections.Generic.ICollection<string> IRecordIndexer.Keys()
    {
        return null;
    }

    bool IRecordIndexer.ContainsKey(string key)
    {
        return false;
    }

    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IRecordValue>> IRecordIndexer.Entries()
    {
        return null;
    }

    IRecordValue IRecordIndexer.AddValue(string key, int value)
    {
        // A null or empty key means an unnamed element. For example, AddValue(null, 5) appends an
        // IntegerValue2 holding 5 and returns it, while AddValue("id", 5) throws.
        if (string.IsNullOrEmpty(key))
        {
            return ((IRecordValue)this).AddItem(value);
        }
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, string value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return ((IRecordValue)this).AddItem(value);
        }
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, double value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return ((IRecordValue)this).AddItem(value);
        }
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, byte[] value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return ((IRecordValue)this).AddItem(value);
        }
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, System.DateTime value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return ((IRecordValue)this).AddItem(value);
        }
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, bool value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return ((IRecordValue)this).AddItem(value);
        }
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddChild(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return ((IRecordValue)this).AddGroup();
        }
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddArray(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return ((IRecordValue)this).AddArrayItem();
        }
        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// Unlike AddChild and AddArray, this returns null for every key and adds nothing.
    /// </summary>
    IRecordValue IRecordIndexer.AddDictionary(string key)
    {
        return null;
    }

    void IRecordIndexer.Clear()
    {
        this.items.Clear();
    }

    int IRecordValue.Length()
    {
        return this.items.Count;
    }

    IRecordValue IRecordValue.GetItem(int index)
    {
        // List indexing throws ArgumentOutOfRangeException for an index below 0 or at or past
        // Length, unlike RemoveAt below, which returns null.
        return this.items[index];
    }

    System.Collections.Generic.IEnumerable<IRecordValue> IRecordValue.Items()
    {
        // Returns the backing list itself, so adding or removing children while enumerating it
        // makes the enumeration throw.
        return this.items;
    }

    /// <summary>
    /// Shared tail of every add method: the item goes at the end and the same reference is
    /// returned, so AddGroup and AddArrayItem callers can populate the new container in place.
    /// </summary>
    private IRecordValue Append(IRecordValue item)
    {
        this.items.Add(item);
        return item;
    }

    IRecordValue IRecordValue.AddItem(int value)
    {
        IntegerValue2 item = new IntegerValue2(null, value);
        return Append(item);
    }

    IRecordValue IRecordValue.AddItem(string value)
    {
        StringValue item = new StringValue(null, value);
        return Append(item);
    }

    IRecordValue IRecordValue.AddItem(double value)
    {
        FloatValue item = new FloatValue(null, value);
        return Append(item);
    }

    IRecordValue IRecordValue.AddItem(byte[] value)
    {
        BinaryValue item = new BinaryValue(null, value);
        return Append(item);
    }

    IRecordValue IRecordValue.AddItem(System.DateTime value)
    {
        DateTimeValue item = new DateTimeValue(null, value);
        return Append(item);
    }

    IRecordValue IRecordValue.AddItem(bool value)
    {
        BooleanValue item = new BooleanValue(null, value);
        return Append(item);
    }

    IRecordValue IRecordValue.AddGroup()
    {
        ValueGroup group = new ValueGroup(null);
        return Append(group);
    }

    IRecordValue IRecordValue.AddArrayItem()
    {
        ArrayValue array = new ArrayValue(null);
        return Append(array);
    }

    IRecordValue IRecordValue.RemoveAt(int index)
    {
        // Out-of-range indexes, negatives included, return null instead of throwing. A valid index
        // shifts later children down by one; for example, removing index 1 of [a,b,c] returns b
        // and leaves [a,c].
        if (index >= 0 && index < this.items.Count)
        {
            IRecordValue removed = this.items[index];
            this.items.RemoveAt(index);
            return removed;
        }
        return null;
    }
}
