/*
 * Base for objects identified by a name. Equality and hashing ignore case, while ordering uses
 * string.Compare, which is case-sensitive and uses the current culture; each of these handles null
 * names explicitly. Subclasses supply Read and WriteFields, Write throws unless overridden, and
 * the explicit IRecordWriter.Write forwards to it. The value-bag constructor reads the name key
 * and then calls the subclass Read from the base constructor, before the subclass constructor body
 * runs, so Read must not depend on fields that body sets.
 */
using System;

internal abstract class NamedObject : IEquatable<NamedObject>, IComparable<NamedObject>, IRecordWriter
{
    private string name;

    internal abstract void WriteFields(ICommandSession session);
    internal abstract void Read(IValueBag values);

    protected NamedObject(string name)
    {
        this.SetName(name);
    }

    internal NamedObject(string name, IValueBag values) : this(name)
    {
        Read(values);
    }

    /// <summary>
    /// values must be non-null; a missing name key gives a null name.
    /// </summary>
    internal NamedObject(IValueBag values) : this(values.Get(StringTable2.Get(-582797173), (string) null).Value(), values)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetName()
    {
        return this.name;
    }

    private void SetName(string value)
    {
        this.name = value;
    }

    internal bool HasName()
    {
        return HasText(this.GetName());
    }

    public bool NameEquals(string other)
    {
        return NamesEqual(this.GetName(), other, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Null on either side compares unequal, even when both are null.
    /// </summary>
    protected static bool NamesEqual(string first, string second, StringComparison comparison)
    {
        if (first == null || second == null)
        {
            return false;
        }
        return string.Compare(first, second, comparison) == 0;
    }

    internal static bool HasText(string value)
    {
        return !string.IsNullOrEmpty(value);
    }

    internal virtual void Write(ICommandSession session)
    {
        throw new InvalidOperationException(StringTable2.Get(-582807820));
    }

    void IRecordWriter.Write(ICommandSession session)
    {
        this.Write(session);
    }

    /// <summary>
    /// Objects with null names are equal only when they are the same instance, because NamesEqual
    /// rejects nulls.
    /// </summary>
    public bool Equals(NamedObject other)
    {
        if (other == null)
        {
            return false;
        }
        // Name match ignores case, and GetHashCode uses a matching case-insensitive hash.
        return object.ReferenceEquals(this, other) || this.NameEquals(other.GetName());
    }

    public override bool Equals(object obj)
    {
        NamedObject other = obj as NamedObject;
        return (other != null) && this.Equals(other);
    }

    /// <summary>
    /// Unnamed objects fall back to the identity hash, which agrees with Equals treating them as
    /// distinct.
    /// </summary>
    public override int GetHashCode()
    {
        if (this.GetName() != null)
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.GetName());
        }
        return base.GetHashCode();
    }

    /// <summary>
    /// Any object sorts after null, a named object sorts after an unnamed one; two unnamed
    /// objects compare as 0.
    /// </summary>
    public virtual int CompareTo(NamedObject other)
    {
        if (other == null)
        {
            return 1;
        }
        if (other.GetName() == null)
        {
            return this.GetName() == null ? 0 : 1;
        }
        if (this.GetName() == null)
        {
            return -1;
        }
        // Case matters here, so names that Equals treats as equal, such as "a" and "A", can still
        // order apart.
        return string.Compare(this.GetName(), other.GetName());
    }
}
