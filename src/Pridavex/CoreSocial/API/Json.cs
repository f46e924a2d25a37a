/// <summary>
/// Holds the value-tree pieces of a JSON-style record builder: an ordered list node, boolean and
/// decimal leaf nodes, three numeric type descriptors that parse text through NumberReader, and a
/// message handler that writes package info and the protocol version into a command session. The
/// list and both leaves implement IRecordBuilder. A call that does not fit a node's shape throws
/// InvalidOperationException: named access on the list, and indexed or named access on a leaf.
/// Typed writes on the list wrap each value in a leaf node and place it through one of two position
/// helpers, one that overwrites and one that inserts. Typed writes on a leaf convert the incoming
/// value into that leaf's own type. Child nodes opened through the list come from ValueFactory2 and
/// are returned, so the caller keeps filling the same instance the list holds.
/// </summary>
internal sealed class ValueList : ValueArray, IRecordBuilder, IValueBag {
    public ValueList(System.Collections.Generic.ICollection<object> items) : base(items, true) {
    }
    internal ValueList() : base(true) {
    }
    /// <summary>
    /// Builds a new list from another array by adding, in source order, whatever each item's
    /// Duplicate returns. For the bag types in this file Duplicate returns the same instance, so
    /// such entries are shared by both lists.
    /// </summary>
    internal ValueList(ValueArray source) : base(true) {
        // A null source is rejected before any item is read; the message comes from the string
        // table.
        if (source == null) {
            throw new System.ArgumentNullException(StringTable2.GetString(-582799014));
        }
        // The enumeration is cast to IValueBag items, so every source entry must be one for
        // Duplicate to be reachable.
        foreach (IValueBag item in (System.Collections.Generic.IEnumerable<IValueBag>)source.GetItems()) {
            ((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Add((IValueBag)item.Duplicate());
        }
    }
    /// <summary>
    /// A list node reports true from Contains unconditionally.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    bool IValueBag.Contains() {
        return true;
    }
    /// <summary>
    /// Returns this instance rather than a new list, so duplicating a list yields the same object.
    /// </summary>
    IRecordBuilder IValueBag.Duplicate() {
        return this;
    }
    /// <summary>
    /// Each unindexed SetValue appends, because passing Count to SetAt always takes its append
    /// branch. Strings and Guids both become ValueWriter leaves.
    /// </summary>
    void IRecordBuilder.SetValue(string value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new ValueWriter(value));
    }
    void IRecordBuilder.SetValue(int value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new IntegerValue(value));
    }
    void IRecordBuilder.SetValue(uint value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new UIntValue(value));
    }
    /// <summary>
    /// Both long and ulong become ScalarValue leaves, as do DateTime and TimeSpan further down.
    /// </summary>
    void IRecordBuilder.SetValue(long value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new ScalarValue(value));
    }
    void IRecordBuilder.SetValue(ulong value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new ScalarValue(value));
    }
    void IRecordBuilder.SetValue(float value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new SingleValue2(value));
    }
    void IRecordBuilder.SetValue(double value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new DoubleValue(value));
    }
    /// <summary>
    /// Public entry for appending a decimal; the explicit interface overload below forwards here,
    /// so both paths build a DecimalValue2.
    /// </summary>
    public void Add2(decimal value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new DecimalValue2(value));
    }
    void IRecordBuilder.SetValue(decimal value) {
        Add2(value);
    }
    /// <summary>
    /// A DateTime without a format uses TimestampFormat.Default; Add3 lets the caller choose the
    /// format.
    /// </summary>
    void IRecordBuilder.SetValue(System.DateTime value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new ScalarValue(value, TimestampFormat.Default));
    }
    public void Add3(System.DateTime value, TimestampFormat format) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new ScalarValue(value, format));
    }
    void IRecordBuilder.SetValue(System.DateTime value, TimestampFormat format) {
        Add3(value, format);
    }
    void IRecordBuilder.SetValue(System.TimeSpan value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new ScalarValue(value));
    }
    void IRecordBuilder.SetValue(bool value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new BoolValue(value));
    }
    void IRecordBuilder.SetValue(System.Guid value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, new ValueWriter(value));
    }
    /// <summary>
    /// A null bag is stored as a ValueWriter holding a null string, so this path never puts a null
    /// entry into the list.
    /// </summary>
    void IRecordBuilder.SetValue(IValueBag value) {
        SetAt(((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count, value ?? new ValueWriter((string)null));
    }
    /// <summary>
    /// The parameterless SetValue empties the whole list instead of adding anything; the
    /// parameterless AddValue does the same.
    /// </summary>
    void IRecordBuilder.SetValue() {
        ((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Clear();
    }
    /// <summary>
    /// Overwrite-or-grow placement. An index at or past Count appends, a negative index inserts at
    /// the front, and any other index replaces the entry there. With three entries, index 5 lands
    /// at position 3, index -1 shifts all three right and takes position 0, and index 1 replaces
    /// the middle entry.
    /// </summary>
    private void SetAt(int index, IValueBag value) {
        if (index >= ((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count) {
            ((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Add(value);
            return;
        }
        // Only negative indexes get this far without having been appended. They insert at the
        // front rather than replace, so no existing entry is dropped.
        if (index < 0) {
            GetItems().Insert(0, value);
            return;
        }
        GetItems()[index] = value;
    }
    /// <summary>
    /// Indexed SetValue overloads build the same leaf types as the appending ones but place them
    /// with SetAt, so an in-range index overwrites what was there.
    /// </summary>
    void IRecordBuilder.SetValue(int index, string value) {
        SetAt(index, new ValueWriter(value));
    }
    void IRecordBuilder.SetValue(int index, int value) {
        SetAt(index, new IntegerValue(value));
    }
    void IRecordBuilder.SetValue(int index, uint value) {
        SetAt(index, new UIntValue(value));
    }
    void IRecordBuilder.SetValue(int index, long value) {
        SetAt(index, new ScalarValue(value));
    }
    void IRecordBuilder.SetValue(int index, ulong value) {
        SetAt(index, new ScalarValue(value));
    }
    void IRecordBuilder.SetValue(int index, float value) {
        SetAt(index, new SingleValue2(value));
    }
    void IRecordBuilder.SetValue(int index, double value) {
        SetAt(index, new DoubleValue(value));
    }
    /// <summary>
    /// Public decimal overload that the explicit interface version forwards to; it uses the same
    /// overwrite semantics.
    /// </summary>
    public void Set(int index, decimal value) {
        SetAt(index, new DecimalValue2(value));
    }
    void IRecordBuilder.SetValue(int index, decimal value) {
        Set(index, value);
    }
    void IRecordBuilder.SetValue(int index, System.DateTime value) {
        SetAt(index, new ScalarValue(value, TimestampFormat.Default));
    }
    public void Set(int index, System.DateTime value, TimestampFormat format) {
        SetAt(index, new ScalarValue(value, format));
    }
    void IRecordBuilder.SetValue(int index, System.DateTime value, TimestampFormat format) {
        Set(index, value, format);
    }
    void IRecordBuilder.SetValue(int index, System.TimeSpan value) {
        SetAt(index, new ScalarValue(value));
    }
    void IRecordBuilder.SetValue(int index, bool value) {
        SetAt(index, new BoolValue(value));
    }
    void IRecordBuilder.SetValue(int index, System.Guid value) {
        SetAt(index, new ValueWriter(value));
    }
    /// <summary>
    /// As with appending, a null bag becomes a ValueWriter holding a null string.
    /// </summary>
    void IRecordBuilder.SetValue(int index, IValueBag value) {
        SetAt(index, value ?? new ValueWriter((string)null));
    }
    /// <summary>
    /// Stores an empty ValueWriter using overwrite semantics. The other indexed AddValue overloads
    /// insert instead.
    /// </summary>
    void IRecordBuilder.AddValue(int index) {
        SetAt(index, new ValueWriter((string)null));
    }
    /// <summary>
    /// Creates a node through ValueFactory2.CreateNode, places it with SetAt, and returns that same
    /// instance so the caller fills it in place. An in-range index discards the entry that was
    /// there.
    /// </summary>
    IRecordBuilder IRecordBuilder.SelectChild(int index) {
        IRecordBuilder child = ValueFactory2.CreateNode();
        SetAt(index, child);
        return child;
    }
    /// <summary>
    /// Same as SelectChild, except the node comes from CreateSimpleNode.
    /// </summary>
    IRecordBuilder IRecordBuilder.SelectNested(int index) {
        IRecordBuilder child = ValueFactory2.CreateSimpleNode();
        SetAt(index, child);
        return child;
    }
    /// <summary>
    /// Insert-or-grow placement: zero or negative indexes insert at the front, an index at or past
    /// Count appends, and anything between shifts later entries right. With three entries, index 2
    /// puts the value at position 2 and moves the old third entry to position 3, while index 9
    /// appends at position 3.
    /// </summary>
    private void InsertAt(int index, IValueBag value) {
        if (index <= 0) {
            GetItems().Insert(0, value);
            return;
        }
        // Indexes past the end become an append, so no index above Count reaches Insert.
        if (index >= ((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Count) {
            ((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Add(value);
            return;
        }
        GetItems().Insert(index, value);
    }
    /// <summary>
    /// Indexed AddValue overloads mirror the indexed SetValue ones but go through InsertAt, so
    /// existing entries are kept and shifted.
    /// </summary>
    void IRecordBuilder.AddValue(int index, string value) {
        InsertAt(index, new ValueWriter(value));
    }
    void IRecordBuilder.AddValue(int index, int value) {
        InsertAt(index, new IntegerValue(value));
    }
    void IRecordBuilder.AddValue(int index, uint value) {
        InsertAt(index, new UIntValue(value));
    }
    void IRecordBuilder.AddValue(int index, long value) {
        InsertAt(index, new ScalarValue(value));
    }
    void IRecordBuilder.AddValue(int index, ulong value) {
        InsertAt(index, new ScalarValue(value));
    }
    void IRecordBuilder.AddValue(int index, float value) {
        InsertAt(index, new SingleValue2(value));
    }
    void IRecordBuilder.AddValue(int index, double value) {
        InsertAt(index, new DoubleValue(value));
    }
    /// <summary>
    /// Public decimal insert that the explicit interface overload forwards to.
    /// </summary>
    public void Insert2(int index, decimal value) {
        InsertAt(index, new DecimalValue2(value));
    }
    void IRecordBuilder.AddValue(int index, decimal value) {
        Insert2(index, value);
    }
    void IRecordBuilder.AddValue(int index, System.DateTime value) {
        InsertAt(index, new ScalarValue(value, TimestampFormat.Default));
    }
    /// <summary>
    /// Public insert with an explicit timestamp format; the interface overload with a format
    /// forwards here.
    /// </summary>
    public void Insert3(int index, System.DateTime value, TimestampFormat format) {
        InsertAt(index, new ScalarValue(value, format));
    }
    void IRecordBuilder.AddValue(int index, System.DateTime value, TimestampFormat format) {
        Insert3(index, value, format);
    }
    void IRecordBuilder.AddValue(int index, System.TimeSpan value) {
        InsertAt(index, new ScalarValue(value));
    }
    void IRecordBuilder.AddValue(int index, bool value) {
        InsertAt(index, new BoolValue(value));
    }
    void IRecordBuilder.AddValue(int index, System.Guid value) {
        InsertAt(index, new ValueWriter(value));
    }
    /// <summary>
    /// A null bag is inserted as a ValueWriter holding a null string.
    /// </summary>
    void IRecordBuilder.AddValue(int index, IValueBag value) {
        InsertAt(index, value ?? new ValueWriter((string)null));
    }
    void IRecordBuilder.RemoveEntry(int index) {
        InsertAt(index, new ValueWriter((string)null));
    }
    /// <summary>
    /// Like SelectChild, but the new node is inserted, shifting later entries rather than replacing
    /// one.
    /// </summary>
    IRecordBuilder IRecordBuilder.OpenGroup(int index) {
        IRecordBuilder child = ValueFactory2.CreateNode();
        InsertAt(index, child);
        return child;
    }
    /// <summary>
    /// Inserting counterpart of SelectNested, built with CreateSimpleNode.
    /// </summary>
    IRecordBuilder IRecordBuilder.OpenNested(int index) {
        IRecordBuilder child = ValueFactory2.CreateSimpleNode();
        InsertAt(index, child);
        return child;
    }
    /// <summary>
    /// Removes by index directly, with no clamping as in the helpers; what an out-of-range index
    /// does is left to the list GetItems returns.
    /// </summary>
    void IRecordBuilder.ClearAt(int index) {
        GetItems().RemoveAt(index);
    }
    void IRecordBuilder.AddValue() {
        ((System.Collections.Generic.ICollection<IValueBag>)GetItems()).Clear();
    }
    /// <summary>
    /// A list has no names, so every name-keyed operation throws InvalidOperationException,
    /// including the public SetKey overloads that some of them forward to.
    /// </summary>
    void IRecordBuilder.SetValue(string name, string value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, int value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, uint value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, long value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, ulong value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, float value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, double value) {
        throw new System.InvalidOperationException();
    }
    /// <summary>
    /// Being public, SetKey throws for callers holding the concrete type just as the interface path
    /// does.
    /// </summary>
    public void SetKey(string name, decimal value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, decimal value) {
        SetKey(name, value);
    }
    void IRecordBuilder.SetValue(string name, System.DateTime value) {
        throw new System.InvalidOperationException();
    }
    public void SetKey(string name, System.DateTime value, TimestampFormat format) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, System.DateTime value, TimestampFormat format) {
        SetKey(name, value, format);
    }
    void IRecordBuilder.SetValue(string name, System.TimeSpan value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, bool value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, System.Guid value) {
        throw new System.InvalidOperationException();
    }
    public void SetKey(string name, IValueBag value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, IValueBag value) {
        SetKey(name, value);
    }
    void IRecordBuilder.AddValue(string name) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectByName(string name) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectByPath(string name) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.RemoveByName(string name) {
        throw new System.InvalidOperationException();
    }
}
/// <summary>
/// Numeric type descriptor in AsDouble mode; text parsing is delegated to NumberReader, which
/// receives this instance.
/// </summary>
internal sealed class DoubleType : NumericValue {
    internal DoubleType() : base(NumericMode.AsDouble) {
    }
    /// <summary>
    /// Turns raw text into a boxed number via NumberReader.ReadDouble; how malformed text is
    /// handled is decided there.
    /// </summary>
    public override object WriteRaw(string value) {
        return NumberReader.ReadDouble(this, value);
    }
}
internal sealed class PackageManifest : IMessageHandler {
    /// <summary>
    /// Null only when the parameterless constructor was used; Handle then writes no package part.
    /// </summary>
    private readonly PackageInfo info;
    /// <summary>
    /// Both strings are required. The version is built from the major number alone with minor 0, so
    /// majorVersion 3 becomes 3.0, and the last LocalizedAsset argument is left null.
    /// </summary>
    public PackageManifest(int majorVersion, string key, string text) {
        if (key == null) {
            throw new System.ArgumentNullException(StringTable2.GetString(-582801632));
        }
        if (text == null) {
            throw new System.ArgumentNullException(StringTable2.GetString(-582801619));
        }
        info = new LocalizedAsset(new System.Version(majorVersion, 0), key, text, (string)null);
    }
    /// <summary>
    /// Keeps the given PackageInfo reference rather than building a new asset.
    /// </summary>
    public PackageManifest(PackageInfo packageInfo) {
        if (packageInfo == null) {
            throw new System.ArgumentNullException(StringTable2.GetString(-582807146));
        }
        info = packageInfo;
    }
    /// <summary>
    /// Leaves info null, so Handle writes only the protocol version.
    /// </summary>
    public PackageManifest() {
    }
    /// <summary>
    /// Opens an outer binding scope, writes the package info first when present, then opens a named
    /// inner scope holding the protocol major version. The using blocks close the inner scope
    /// before the outer one. The session must implement both IParameterBinder and IKeyedBinder, or
    /// the casts throw InvalidCastException.
    /// </summary>
    public void Handle(ICommandSession session) {
        using (((IParameterBinder)session).Bind()) {
            if (info != null) {
                ((IKeyedBinder)session).UnbindNamed(StringTable2.GetString(-582807146));
                info.WriteTo(session);
            }
            // The inner scope opens after the package info is written, so within the outer scope
            // the version entry always comes last.
            using (((IParameterBinder)session).Bind(StringTable2.GetString(-582781513))) {
                ((IKeyedBinder)session).BindNamed(StringTable2.GetString(-582798442), ClientDefaults.ProtocolVersion.Major);
            }
        }
    }
}
/// <summary>
/// Same pattern as DoubleType, in AsInt32 mode, reading text through NumberReader.ReadInt.
/// </summary>
internal sealed class Int32Type : NumericValue {
    internal Int32Type() : base(NumericMode.AsInt32) {
    }
    public override object WriteRaw(string value) {
        return NumberReader.ReadInt(this, value);
    }
}
/// <summary>
/// Boolean leaf that coerces each incoming value to true or false. Indexed, positional and named
/// operations throw, because a scalar has no items.
/// </summary>
internal sealed class BoolValue : BooleanValue2, IRecordBuilder, IValueBag {
    public BoolValue(bool value) : base(value) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    bool IValueBag.Contains() {
        return true;
    }
    /// <summary>
    /// Returns this instance, so a list built from another list shares its BoolValue entries.
    /// </summary>
    IRecordBuilder IValueBag.Duplicate() {
        return this;
    }
    /// <summary>
    /// Text is first compared by ordinal equality with two table strings that map to true and
    /// false. Any other text goes to bool.Parse, which accepts True or False in any letter case
    /// with surrounding whitespace and throws for null or other text.
    /// </summary>
    void IRecordBuilder.SetValue(string value) {
        if (value == StringTable2.GetString(-582803384)) {
            SetValue3(true);
            return;
        }
        if (value == StringTable2.GetString(-582803376)) {
            SetValue3(false);
            return;
        }
        SetValue3(bool.Parse(value));
    }
    /// <summary>
    /// Integer overloads map zero to false and every other value to true, so -1 and 7 both give
    /// true.
    /// </summary>
    void IRecordBuilder.SetValue(int value) {
        SetValue3(!(value == 0));
    }
    void IRecordBuilder.SetValue(uint value) {
        SetValue3(!(value == 0u));
    }
    void IRecordBuilder.SetValue(long value) {
        SetValue3(!(value == 0L));
    }
    void IRecordBuilder.SetValue(ulong value) {
        SetValue3(!(value == 0ul));
    }
    /// <summary>
    /// Floating values count as true only when their magnitude exceeds 0.1. So 0.1 and 0.05 give
    /// false, while -0.2 and 0.5 give true. NaN gives false, because any comparison with NaN fails.
    /// </summary>
    void IRecordBuilder.SetValue(float value) {
        SetValue3((System.Math.Abs(value) > 0.1f));
    }
    void IRecordBuilder.SetValue(double value) {
        SetValue3((System.Math.Abs(value) > 0.1));
    }
    /// <summary>
    /// Decimals are compared by absolute value against PrimitiveValue.Tolerance instead of the
    /// fixed 0.1 used for float and double.
    /// </summary>
    public void SetValue(decimal value) {
        SetValue3((System.Math.Abs(value) > PrimitiveValue.Tolerance));
    }
    /// <summary>
    /// Dates have no boolean reading, so both DateTime overloads throw.
    /// </summary>
    void IRecordBuilder.SetValue(System.DateTime value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(System.DateTime value, TimestampFormat format) {
        throw new System.InvalidOperationException();
    }
    /// <summary>
    /// A zero duration is false; any other duration, negative ones included, is true.
    /// </summary>
    void IRecordBuilder.SetValue(System.TimeSpan value) {
        SetValue3(value != System.TimeSpan.Zero);
    }
    void IRecordBuilder.SetValue(bool value) {
        SetValue3(value);
    }
    /// <summary>
    /// Only Guid.Empty reads as false.
    /// </summary>
    void IRecordBuilder.SetValue(System.Guid value) {
        SetValue3(value != System.Guid.Empty);
    }
    /// <summary>
    /// A null bag counts as false. Otherwise the other bag's GetValue decides, and the
    /// short-circuit keeps a null bag from being dereferenced.
    /// </summary>
    void IRecordBuilder.SetValue(IValueBag value) {
        SetValue3(value != null && value.GetValue());
    }
    /// <summary>
    /// The parameterless SetValue resets the leaf to false.
    /// </summary>
    void IRecordBuilder.SetValue() {
        SetValue3(false);
    }
    /// <summary>
    /// Positional writes, inserts, child creation and removals all throw here, since a boolean leaf
    /// has no items.
    /// </summary>
    void IRecordBuilder.SetValue(int index, string value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, int value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, uint value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, long value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, ulong value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, float value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, double value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(int index, decimal value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, System.DateTime value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(int index, System.DateTime value, TimestampFormat format) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, System.TimeSpan value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, bool value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, System.Guid value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, IValueBag value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectChild(int index) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectNested(int index) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, string value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, int value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, uint value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, long value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, ulong value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, float value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, double value) {
        throw new System.InvalidOperationException();
    }
    public void AddValue(int index, decimal value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, System.DateTime value) {
        throw new System.InvalidOperationException();
    }
    public void AddValue(int index, System.DateTime value, TimestampFormat format) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, System.TimeSpan value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, bool value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, System.Guid value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, IValueBag value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.RemoveEntry(int index) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.OpenGroup(int index) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.OpenNested(int index) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.ClearAt(int index) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue() {
        throw new System.InvalidOperationException();
    }
    /// <summary>
    /// Named operations throw for the same reason, with or without a format argument.
    /// </summary>
    void IRecordBuilder.SetValue(string name, string value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, int value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, uint value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, long value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, ulong value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, float value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, double value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(string name, decimal value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, System.DateTime value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(string name, System.DateTime value, TimestampFormat format) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, System.TimeSpan value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, bool value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, System.Guid value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, IValueBag value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(string name) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectByName(string name) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectByPath(string name) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.RemoveByName(string name) {
        throw new System.InvalidOperationException();
    }
}
/// <summary>
/// Decimal leaf that converts incoming values to decimal; like BoolValue, it rejects every
/// positional and named operation.
/// </summary>
internal sealed class DecimalValue2 : DecimalValue4, IRecordBuilder, IValueBag {
    public DecimalValue2(decimal value) : base(value) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    bool IValueBag.Contains() {
        return true;
    }
    /// <summary>
    /// Returns this instance, so lists built from another list share DecimalValue2 entries.
    /// </summary>
    IRecordBuilder IValueBag.Duplicate() {
        return this;
    }
    /// <summary>
    /// decimal.Parse uses the invariant culture, so the separators it accepts do not depend on the
    /// device locale. It throws on null or badly formed text.
    /// </summary>
    void IRecordBuilder.SetValue(string value) {
        SetValue4(decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
    }
    /// <summary>
    /// Integer casts are exact, since decimal holds every 64-bit integer; ulong.MaxValue stays
    /// 18446744073709551615.
    /// </summary>
    void IRecordBuilder.SetValue(int value) {
        SetValue4((decimal)value);
    }
    void IRecordBuilder.SetValue(uint value) {
        SetValue4((decimal)value);
    }
    void IRecordBuilder.SetValue(long value) {
        SetValue4((decimal)value);
    }
    void IRecordBuilder.SetValue(ulong value) {
        SetValue4((decimal)value);
    }
    /// <summary>
    /// new decimal(float) keeps about seven significant digits and new decimal(double) about
    /// fifteen, rounding the rest. NaN, infinity or magnitudes beyond decimal's range throw
    /// OverflowException.
    /// </summary>
    void IRecordBuilder.SetValue(float value) {
        SetValue4(new decimal(value));
    }
    void IRecordBuilder.SetValue(double value) {
        SetValue4(new decimal(value));
    }
    /// <summary>
    /// A decimal is stored as given, with no conversion.
    /// </summary>
    public void SetValue(decimal value) {
        SetValue4(value);
    }
    /// <summary>
    /// A date is stored as the number UnixTime.ToUnixTime returns for the default format; the
    /// overload below lets the caller pick the format.
    /// </summary>
    void IRecordBuilder.SetValue(System.DateTime value) {
        SetValue4((decimal)UnixTime.ToUnixTime(value, TimestampFormat.Default));
    }
    public void SetValue(System.DateTime value, TimestampFormat format) {
        SetValue4((decimal)UnixTime.ToUnixTime(value, format));
    }
    /// <summary>
    /// A duration is stored as its tick count in 100-nanosecond units, so one second becomes
    /// 10000000.
    /// </summary>
    void IRecordBuilder.SetValue(System.TimeSpan value) {
        SetValue4((decimal)value.Ticks);
    }
    /// <summary>
    /// True is stored as 1 and false as 0.
    /// </summary>
    void IRecordBuilder.SetValue(bool value) {
        SetValue4(value ? new decimal(1) : new decimal(0));
    }
    /// <summary>
    /// A Guid has no numeric reading, so it is rejected.
    /// </summary>
    void IRecordBuilder.SetValue(System.Guid value) {
        throw new System.InvalidOperationException();
    }
    /// <summary>
    /// A null bag stores 0; otherwise the other bag's GetValue supplies the number.
    /// </summary>
    void IRecordBuilder.SetValue(IValueBag value) {
        SetValue4(value != null ? value.GetValue() : new decimal(0));
    }
    /// <summary>
    /// The parameterless SetValue resets the leaf to zero.
    /// </summary>
    void IRecordBuilder.SetValue() {
        SetValue4(new decimal(0));
    }
    /// <summary>
    /// Every indexed and positional operation throws, since a decimal leaf has no items.
    /// </summary>
    void IRecordBuilder.SetValue(int index, string value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, int value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, uint value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, long value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, ulong value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, float value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, double value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(int index, decimal value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, System.DateTime value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(int index, System.DateTime value, TimestampFormat format) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, System.TimeSpan value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, bool value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, System.Guid value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(int index, IValueBag value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectChild(int index) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectNested(int index) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, string value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, int value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, uint value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, long value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, ulong value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, float value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, double value) {
        throw new System.InvalidOperationException();
    }
    public void AddValue(int index, decimal value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, System.DateTime value) {
        throw new System.InvalidOperationException();
    }
    public void AddValue(int index, System.DateTime value, TimestampFormat format) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, System.TimeSpan value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, bool value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, System.Guid value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(int index, IValueBag value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.RemoveEntry(int index) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.OpenGroup(int index) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.OpenNested(int index) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.ClearAt(int index) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue() {
        throw new System.InvalidOperationException();
    }
    /// <summary>
    /// Named operations throw as well, including the public overloads.
    /// </summary>
    void IRecordBuilder.SetValue(string name, string value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, int value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, uint value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, long value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, ulong value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, float value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, double value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(string name, decimal value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, System.DateTime value) {
        throw new System.InvalidOperationException();
    }
    public void SetValue(string name, System.DateTime value, TimestampFormat format) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, System.TimeSpan value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, bool value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, System.Guid value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.SetValue(string name, IValueBag value) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.AddValue(string name) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectByName(string name) {
        throw new System.InvalidOperationException();
    }
    IRecordBuilder IRecordBuilder.SelectByPath(string name) {
        throw new System.InvalidOperationException();
    }
    void IRecordBuilder.RemoveByName(string name) {
        throw new System.InvalidOperationException();
    }
}
/// <summary>
/// Same pattern as DoubleType, in AsInt64 mode, reading text through NumberReader.ReadLong.
/// </summary>
internal sealed class Int64Type : NumericValue {
    internal Int64Type() : base(NumericMode.AsInt64) {
    }
    public override object WriteRaw(string value) {
        return NumberReader.ReadLong(this, value);
    }
}
