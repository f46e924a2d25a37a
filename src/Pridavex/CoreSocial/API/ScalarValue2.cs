/// <summary>
/// Base for single-value records. Each IRecordValue conversion forwards to an abstract Raw hook
/// that a subclass such as BooleanValue or DateTimeValue implements, while name and kind are fixed
/// by the constructor. Every collection member of both interfaces throws InvalidOperationException
/// except ContainsKey, which returns false, so a generic walker can probe for keys without
/// catching. AsBytes also throws, since no Raw hook exists for bytes.
/// </summary>
internal abstract class ScalarValue2 : IRecordIndexer, IRecordValue
{
    private readonly string name;
    private readonly ValueKind kind;

    /// <summary>
    /// Subclasses must implement all five hooks, and each hook decides how the stored value maps to
    /// the requested type; for example, BooleanValue maps true to 1 and 1.0.
    /// </summary>
    protected abstract int RawInt();

    protected abstract string RawText();

    protected abstract double RawDouble();

    protected abstract System.DateTime RawDateTime();

    protected abstract bool RawBool();

    protected ScalarValue2(string name, ValueKind kind)
    {
        // name may be null or empty, as for the children that ArrayValue creates; ToString then
        // leaves out the name prefix.
        this.name = name;
        this.kind = kind;
    }

    string IRecordValue.Name()
    {
        return this.name;
    }

    bool IRecordValue.IsCollection()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsArray()
    {
        return false;
    }

    int IRecordValue.AsInt()
    {
        // The As* members add no checks or caching, so each call runs the subclass hook again; a
        // hook that converts, such as DateTimeValue's UTC conversion, repeats that work on every
        // read.
        return this.RawInt();
    }

    string IRecordValue.AsString()
    {
        return this.RawText();
    }

    double IRecordValue.AsDouble()
    {
        return this.RawDouble();
    }

    byte[] IRecordValue.AsBytes()
    {
        throw new System.InvalidOperationException();
    }

    System.DateTime IRecordValue.AsDateTime()
    {
        return this.RawDateTime();
    }

    bool IRecordValue.AsBool()
    {
        return this.RawBool();
    }

    ValueKind IRecordValue.Kind()
    {
        return this.kind;
    }

    /// <summary>
    /// Count throws for scalars, unlike BinaryValue, which reports its byte count through the same
    /// member.
    /// </summary>
    int IRecordIndexer.Count()
    {
        throw new System.InvalidOperationException();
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

    System.Collections.Generic.ICollection<string> IRecordIndexer.Keys()
    {
        throw new System.InvalidOperationException();
    }

    bool IRecordIndexer.ContainsKey(string key)
    {
        // ContainsKey returns false instead of throwing, so a keyed probe on a scalar behaves like
        // a lookup in an empty group.
        return false;
    }

    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IRecordValue>> IRecordIndexer.Entries()
    {
        throw new System.InvalidOperationException();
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
        throw new System.InvalidOperationException();
    }

    int IRecordValue.Length()
    {
        // Length, GetItem and Items throw rather than reporting an empty list, so callers must
        // check IsCollection or Kind before treating a value as a sequence.
        throw new System.InvalidOperationException();
    }

    IRecordValue IRecordValue.GetItem(int index)
    {
        throw new System.InvalidOperationException();
    }

    System.Collections.Generic.IEnumerable<IRecordValue> IRecordValue.Items()
    {
        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// Scalars cannot take children, so every add and remove method throws.
    /// </summary>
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

    public override string ToString()
    {
        // With a name, the output is the name, a separator from the string table and the raw text.
        // An unnamed value prints only its raw text; for example, an unnamed BooleanValue holding
        // true prints bool.TrueString.
        if (string.IsNullOrEmpty(this.name))
        {
            return this.RawText();
        }
        return this.name + StringTable2.Get(-582802656) + this.RawText();
    }
}
