/*
 * A string-keyed record that stores values in MapValueBase's dictionary and can only be written by
 * name. Each named SetValue overload wraps its argument in a value object and stores it through
 * SetEntry, which replaces an existing key instead of failing on it. Every SetValue or AddValue
 * overload without a name, and every member taking an index, throws InvalidOperationException. The
 * exceptions are the parameterless SetValue and AddValue, which empty the record. SelectByName and
 * SelectByPath store a fresh node under the name and return it, so nested records are filled by
 * writing to the returned builder after it is already in place.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Unlike MapValueBase, this type reports true from Contains, and its Duplicate hands back the same
/// instance rather than a ValueFactory2 node.
/// </summary>
internal sealed class MapValue : MapValueBase, IRecordBuilder, IValueBag
{
    /// <summary>
    /// The base constructor casts every value to IValueBag, so a value of any other type throws
    /// InvalidCastException.
    /// </summary>
    public MapValue(Dictionary<string, object> values)
        : base(values)
    {
    }

    /// <summary>
    /// Starts with an empty dictionary; true is the only base argument that does not throw.
    /// </summary>
    internal MapValue()
        : base(true)
    {
    }

    /// <summary>
    /// Copies another map entry by entry into this new, empty dictionary; a null source throws
    /// ArgumentNullException before anything is added.
    /// </summary>
    internal MapValue(MapValueBase source):base(true)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582802738));
        }
        foreach (KeyValuePair<string, IValueBag> entry in source.GetDictionary())
        {
            // Nested MapValue entries go through this constructor because MapValue.Duplicate
            // returns the same instance, which would leave both maps sharing one child; every
            // other entry is copied through its own Duplicate, and a null entry value throws
            // NullReferenceException at that call.
            base.GetDictionary().Add(entry.Key, (entry.Value is MapValue) ? new MapValue((MapValue)entry.Value) : entry.Value.Duplicate());
        }
    }

    bool IValueBag.Contains()
    {
        return true;
    }

    /// <summary>
    /// Returns this instance, not a copy, so a caller duplicating a MapValue through IValueBag
    /// still holds the live record that later writes will change.
    /// </summary>
    IRecordBuilder IValueBag.Duplicate()
    {
        return this;
    }

    void IRecordBuilder.SetValue(string value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(uint value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(long value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(ulong value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(float value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(double value)
    {
        throw new InvalidOperationException();
    }

    public void SetValue(decimal value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(DateTime value)
    {
        throw new InvalidOperationException();
    }

    public void SetValue(DateTime value, TimestampFormat format)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(TimeSpan value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(bool value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(Guid value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(IValueBag value)
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Empties the record; the parameterless AddValue below does the same, and a cleared map then
    /// reports a count of zero.
    /// </summary>
    void IRecordBuilder.SetValue()
    {
        this.GetDictionary().Clear();
    }

    void IRecordBuilder.SetValue(int index, string value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, int value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, uint value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, long value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, ulong value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, float value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, double value)
    {
        throw new InvalidOperationException();
    }

    public void SetValue(int index, decimal value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, DateTime value)
    {
        throw new InvalidOperationException();
    }

    public void SetValue(int index, DateTime value, TimestampFormat format)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, TimeSpan value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, bool value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, Guid value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.SetValue(int index, IValueBag value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index)
    {
        throw new InvalidOperationException();
    }

    IRecordBuilder IRecordBuilder.SelectChild(int index)
    {
        throw new InvalidOperationException();
    }

    IRecordBuilder IRecordBuilder.__ncb49344471feacd2bfb42623(int index)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, string value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, int value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, uint value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, long value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, ulong value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, float value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, double value)
    {
        throw new InvalidOperationException();
    }

    public void AddValue(int index, decimal value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, DateTime value)
    {
        throw new InvalidOperationException();
    }

    public void AddValue(int index, DateTime value, TimestampFormat format)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, TimeSpan value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, bool value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, Guid value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue(int index, IValueBag value)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.RemoveEntry(int index)
    {
        throw new InvalidOperationException();
    }

    IRecordBuilder IRecordBuilder.OpenGroup(int index)
    {
        throw new InvalidOperationException();
    }

    IRecordBuilder IRecordBuilder.OpenNested(int index)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.ClearAt(int index)
    {
        throw new InvalidOperationException();
    }

    void IRecordBuilder.AddValue()
    {
        this.GetDictionary().Clear();
    }

    /// <summary>
    /// Inserts or overwrites, so setting "a" to 1 and then to 2 leaves a single entry holding 2; a
    /// null name throws ArgumentNullException from the dictionary.
    /// </summary>
    private void SetEntry(string name, IValueBag value)
    {
        if (this.GetDictionary().ContainsKey(name))
        {
            this.GetDictionary()[name] = value;
            return;
        }
        this.GetDictionary().Add(name, value);
    }

    /// <summary>
    /// Strings are wrapped in ValueWriter, the same type the Guid overload and the null
    /// placeholders use.
    /// </summary>
    void IRecordBuilder.SetValue(string name, string value)
    {
        this.SetEntry(name, new ValueWriter(value));
    }

    void IRecordBuilder.SetValue(string name, int value)
    {
        this.SetEntry(name, new IntegerValue(value));
    }

    void IRecordBuilder.SetValue(string name, uint value)
    {
        this.SetEntry(name, new UIntValue(value));
    }

    /// <summary>
    /// long and ulong, like DateTime and TimeSpan below, are all stored as ScalarValue through its
    /// constructor overloads.
    /// </summary>
    void IRecordBuilder.SetValue(string name, long value)
    {
        this.SetEntry(name, new ScalarValue(value));
    }

    void IRecordBuilder.SetValue(string name, ulong value)
    {
        this.SetEntry(name, new ScalarValue(value));
    }

    void IRecordBuilder.SetValue(string name, float value)
    {
        this.SetEntry(name, new SingleValue2(value));
    }

    void IRecordBuilder.SetValue(string name, double value)
    {
        this.SetEntry(name, new DoubleValue(value));
    }

    /// <summary>
    /// Public, like the other decimal and formatted DateTime overloads, so it can be called on a
    /// MapValue without casting to IRecordBuilder.
    /// </summary>
    public void SetValue(string name, decimal value)
    {
        this.SetEntry(name, new DecimalValue2(value));
    }

    /// <summary>
    /// Always uses TimestampFormat.Default; the public overload below lets the caller choose the
    /// format.
    /// </summary>
    void IRecordBuilder.SetValue(string name, DateTime value)
    {
        this.SetEntry(name, new ScalarValue(value, TimestampFormat.Default));
    }

    public void SetValue(string name, DateTime value, TimestampFormat format)
    {
        this.SetEntry(name, new ScalarValue(value, format));
    }

    void IRecordBuilder.SetValue(string name, TimeSpan value)
    {
        this.SetEntry(name, new ScalarValue(value));
    }

    void IRecordBuilder.SetValue(string name, bool value)
    {
        this.SetEntry(name, new BoolValue(value));
    }

    void IRecordBuilder.SetValue(string name, Guid value)
    {
        this.SetEntry(name, new ValueWriter(value));
    }

    /// <summary>
    /// A null bag is replaced by a ValueWriter built from a null string, the same placeholder
    /// AddValue(name) writes, so the key exists rather than being absent.
    /// </summary>
    void IRecordBuilder.SetValue(string name, IValueBag value)
    {
        this.SetEntry(name, ((value == null) ? new ValueWriter((string)null) : value));
    }

    void IRecordBuilder.AddValue(string name)
    {
        this.SetEntry(name, new ValueWriter((string)null));
    }

    /// <summary>
    /// The node is stored before it is returned, so values written to it afterwards show up in this
    /// record; calling again with the same name replaces the earlier node and detaches it.
    /// </summary>
    IRecordBuilder IRecordBuilder.SelectByName(string name)
    {
        IRecordBuilder node = ValueFactory2.CreateNode();
        this.SetEntry(name, node);
        return node;
    }

    /// <summary>
    /// Works like SelectByName, but the node comes from ValueFactory2.CreateSimpleNode.
    /// </summary>
    IRecordBuilder IRecordBuilder.SelectByPath(string name)
    {
        IRecordBuilder node = ValueFactory2.CreateSimpleNode();
        this.SetEntry(name, node);
        return node;
    }

    /// <summary>
    /// A name that is not present is ignored because Dictionary.Remove just returns false; a null
    /// name throws ArgumentNullException.
    /// </summary>
    void IRecordBuilder.RemoveByName(string name)
    {
        this.GetDictionary().Remove(name);
    }
}
