/*
 * Named dictionary node of a record tree. Children are kept by name in a Dictionary, so adding a
 * value under an existing name replaces it. Scalar reads, GetAt and the Append methods throw
 * InvalidOperationException, while counts, keys, entries and elements read the live dictionary.
 * The GetIndexedChild overloads return an existing child, or a new, unstored value built from the
 * given default. AddChild and AddArray store and return empty containers for the caller to fill.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ValueGroup : IRecordIndexer, IRecordValue
{

    private readonly string dm_name;
    /// <summary>
    /// Keyed by each child's own name, as SetChild stores it.
    /// </summary>
    private readonly Dictionary<string, IRecordValue> dm_children;

    public ValueGroup(string name)
        : base()
    {

        this.dm_name = name;

        this.dm_children = new Dictionary<string, IRecordValue>();
    }


    string IRecordValue.GetName()
    {
        return this.dm_name;
    }

    bool IRecordValue.IsDictionary()
    {
        return true;
    }

    /// <summary>
    /// Public, unlike the other members, which are explicit interface implementations reachable
    /// only through the interfaces.
    /// </summary>
    public bool IsArray()
    {
        return false;
    }

    /// <summary>
    /// A group has no scalar form, so every scalar getter throws.
    /// </summary>
    int IRecordValue.GetInt()
    {
        throw new InvalidOperationException();
    }

    string IRecordValue.GetText()
    {
        throw new InvalidOperationException();
    }

    double IRecordValue.GetDouble()
    {
        throw new InvalidOperationException();
    }

    byte[] IRecordValue.GetBytes()
    {
        throw new InvalidOperationException();
    }

    DateTime IRecordValue.GetDateTime()
    {
        throw new InvalidOperationException();
    }

    bool IRecordValue.GetBool()
    {
        throw new InvalidOperationException();
    }

    ValueKind IRecordValue.GetKind()
    {
        return ValueKind.Dictionary;
    }

    int IRecordIndexer.GetChildCount()
    {
        return this.dm_children.Count;
    }

    /// <summary>
    /// Unlike GetIndexedChild, a missing name throws KeyNotFoundException from the dictionary.
    /// </summary>
    IRecordValue IRecordIndexer.GetChild(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            // Null and empty names are both rejected with ArgumentNullException.
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        return this.dm_children[name];
    }

    /// <summary>
    /// Returns the stored child of whatever kind when present. Otherwise it returns a new
    /// IntegerValue2 holding the default, which is not added, so later lookups still miss. Example:
    /// an empty group asked for ("n", 5) returns 5 and still has zero children.
    /// </summary>
    IRecordValue IRecordIndexer.GetIndexedChild(string name, int value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        IRecordValue existing;

        if (this.dm_children.TryGetValue(name, out existing))
        {
            return existing;
        }

        return new IntegerValue2(name, value);
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string name, string value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        IRecordValue existing;

        if (this.dm_children.TryGetValue(name, out existing))
        {
            return existing;
        }

        return new StringValue(name, value);
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string name, double value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        IRecordValue existing;

        if (this.dm_children.TryGetValue(name, out existing))
        {
            return existing;
        }

        return new FloatValue(name, value);
    }

    /// <summary>
    /// Same lookup-or-default rule as the other overloads: the default array is wrapped in a new
    /// BinaryValue that is not stored.
    /// </summary>
    IRecordValue IRecordIndexer.GetIndexedChild(string name, byte[] value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        IRecordValue existing;

        if (this.dm_children.TryGetValue(name, out existing))
        {
            return existing;
        }

        return new BinaryValue(name, value);
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string name, DateTime value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        IRecordValue existing;

        if (this.dm_children.TryGetValue(name, out existing))
        {
            return existing;
        }

        return new DateTimeValue(name, value);
    }

    IRecordValue IRecordIndexer.GetIndexedChild(string name, bool value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        IRecordValue existing;

        if (this.dm_children.TryGetValue(name, out existing))
        {
            return existing;
        }

        return new BooleanValue(name, value);
    }

    /// <summary>
    /// Returns the dictionary's live key collection, which reflects later adds and removes.
    /// </summary>
    ICollection<string> IRecordIndexer.GetKeys()
    {
        return this.dm_children.Keys;
    }

    bool IRecordIndexer.ContainsChild(string name)
    {
        return this.dm_children.ContainsKey(name);
    }

    /// <summary>
    /// Hands out the dictionary itself as the enumerable, so changing the group while enumerating
    /// it throws.
    /// </summary>
    IEnumerable<KeyValuePair<string, IRecordValue>> IRecordIndexer.GetEntries()
    {
        return this.dm_children;
    }

    /// <summary>
    /// Upserts by the child's own name: AddValue("a", 1) followed by AddValue("a", "x") leaves one
    /// child "a" that holds text.
    /// </summary>
    private IRecordValue SetChild(IRecordValue ctx)
    {
        if (this.dm_children.ContainsKey(ctx.GetName()))
        {
            this.dm_children[ctx.GetName()] = ctx;
        }
        else
        {
            this.dm_children.Add(ctx.GetName(), ctx);
        }

        return ctx;
    }

    IRecordValue IRecordIndexer.AddValue(string name, int value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        IntegerValue2 v = new IntegerValue2(name, value);

        return this.SetChild(v);
    }

    IRecordValue IRecordIndexer.AddValue(string name, string value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        StringValue v = new StringValue(name, value);

        return this.SetChild(v);
    }

    IRecordValue IRecordIndexer.AddValue(string name, double value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        FloatValue v = new FloatValue(name, value);

        return this.SetChild(v);
    }

    IRecordValue IRecordIndexer.AddValue(string name, byte[] value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        BinaryValue v = new BinaryValue(name, value);

        return this.SetChild(v);
    }

    IRecordValue IRecordIndexer.AddValue(string name, DateTime value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        DateTimeValue v = new DateTimeValue(name, value);

        return this.SetChild(v);
    }

    IRecordValue IRecordIndexer.AddValue(string name, bool value)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        BooleanValue v = new BooleanValue(name, value);

        return this.SetChild(v);
    }

    IRecordValue IRecordIndexer.AddChild(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        // The new nested group is stored and returned, so the caller can fill it in place.
        ValueGroup v = new ValueGroup(name);

        return this.SetChild(v);
    }

    IRecordValue IRecordIndexer.AddArray(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        ArrayValue v = new ArrayValue(name);

        return this.SetChild(v);
    }

    /// <summary>
    /// Removes the named child and returns it, or returns null when it is absent. There is no
    /// empty-name check here, so a null name throws ArgumentNullException from the dictionary.
    /// </summary>
    IRecordValue IRecordIndexer.AddDictionary(string name)
    {
        IRecordValue value;

        if (this.dm_children.TryGetValue(name, out value))
        {
            this.dm_children.Remove(name);
            return value;
        }
        else
        {
            return null;
        }
    }

    void IRecordIndexer.ClearChildren()
    {
        this.dm_children.Clear();
    }

    int IRecordValue.GetCount()
    {
        return this.dm_children.Count;
    }

    IRecordValue IRecordValue.Append(int value)
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Returns the live value collection, in the dictionary's enumeration order.
    /// </summary>
    IEnumerable<IRecordValue> IRecordValue.GetElements()
    {
        return this.dm_children.Values;
    }

    IRecordValue IRecordValue.GetAt(int index)
    {
        throw new InvalidOperationException();
    }

    IRecordValue IRecordValue.Append(string value)
    {
        throw new InvalidOperationException();
    }

    IRecordValue IRecordValue.Append(double value)
    {
        throw new InvalidOperationException();
    }

    IRecordValue IRecordValue.Append(byte[] value)
    {
        throw new InvalidOperationException();
    }

    IRecordValue IRecordValue.Append(DateTime value)
    {
        throw new InvalidOperationException();
    }

    IRecordValue IRecordValue.Append(bool value)
    {
        throw new InvalidOperationException();
    }

    IRecordValue IRecordValue.AppendDictionary()
    {
        throw new InvalidOperationException();
    }

    IRecordValue IRecordValue.AppendArray()
    {
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Removes the child at a position in the dictionary's key enumeration order, which Dictionary
    /// does not promise matches insertion order. Out-of-range indexes return null. Example: with
    /// keys a, b, c and index 1, the loop skips a, decrements the index to 0, then removes and
    /// returns b.
    /// </summary>
    IRecordValue IRecordValue.RemoveAt(int index)
    {
        IEnumerator<string> keys = this.dm_children.Keys.GetEnumerator();
        try
        {
            if (index >= 0 && index < this.dm_children.Keys.Count)
            {
                while (keys.MoveNext())
                {
                    if (index == 0)
                    {
                        string key = keys.Current;
                        IRecordValue element = this.dm_children[key];

                        // Returns right after removing, so the enumerator is never advanced over
                        // the changed dictionary.
                        this.dm_children.Remove(key);
                        return element;
                    }

                    --index;
                }
            }
        }
        finally
        {
            // The enumerator is disposed on every exit, including the early return.
            keys.Dispose();
        }

        return null;
    }

}
