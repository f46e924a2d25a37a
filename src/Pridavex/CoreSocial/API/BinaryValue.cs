/// <summary>
/// Wraps a byte array as a read-only record value of kind Binary. It reports itself as a collection
/// whose size, through both Count and Length, is the byte count, yet it hands out no children:
/// GetItem and Items return null and every keyed lookup throws. All mutators, Clear included, throw
/// InvalidOperationException, so the content is fixed at construction. Apart from AsBytes, the only
/// conversion that works is AsString, which returns Base64 text.
/// </summary>
internal sealed class BinaryValue : IRecordIndexer, IRecordValue
{
    private readonly string name;
    /// <summary>
    /// The constructor stores the caller's array reference and AsBytes returns that same reference,
    /// so a change made through either side is visible to the other. Null is accepted.
    /// </summary>
    private readonly byte[] data;

    public BinaryValue(string name, byte[] data)
    {
        this.name = name;
        this.data = data;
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
        return false;
    }

    /// <summary>
    /// Numeric, date and boolean reads have no meaning for raw bytes, so each of them throws
    /// InvalidOperationException.
    /// </summary>
    int IRecordValue.AsInt()
    {
        throw new System.InvalidOperationException();
    }

    string IRecordValue.AsString()
    {
        // Base64 turns every 3 bytes into 4 characters; for example, bytes {1,2,3} give "AQID".
        // Convert.ToBase64String throws ArgumentNullException when the array is null.
        return System.Convert.ToBase64String(this.data);
    }

    double IRecordValue.AsDouble()
    {
        throw new System.InvalidOperationException();
    }

    byte[] IRecordValue.AsBytes()
    {
        return this.data;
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
        return ValueKind.Binary;
    }

    int IRecordIndexer.Count()
    {
        // A null array counts as empty rather than failing, so Count and Length are 0 in that
        // case.
        if (this.data != null)
        {
            return this.data.Length;
        }
        return 0;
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
    /// Key queries answer as if empty instead of throwing: null for Keys and Entries, false for
    /// ContainsKey.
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
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, string value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, double value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, byte[] value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, System.DateTime value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddValue(string key, bool value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddChild(string key)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddArray(string key)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordIndexer.AddDictionary(string key)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordIndexer.Clear()
    {
        // Clear also throws, since the wrapped bytes cannot be changed through this type.
        throw new System.InvalidOperationException();
    }

    int IRecordValue.Length()
    {
        if (this.data != null)
        {
            return this.data.Length;
        }
        return 0;
    }

    /// <summary>
    /// Bytes are not exposed as child values, so positional access yields null even when Length is
    /// positive.
    /// </summary>
    IRecordValue IRecordValue.GetItem(int index)
    {
        return null;
    }

    System.Collections.Generic.IEnumerable<IRecordValue> IRecordValue.Items()
    {
        return null;
    }

    IRecordValue IRecordValue.AddItem(int value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.AddItem(string value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.AddItem(double value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.AddItem(byte[] value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.AddItem(System.DateTime value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.AddItem(bool value)
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.AddGroup()
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.AddArrayItem()
    {
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.RemoveAt(int index)
    {
        throw new System.InvalidOperationException();
    }
}
