/*
 * Attribute for a field or property that carries a binding name, an optional default value wrapped
 * in an IValueBag, and the IsRequired, IsHidden and TargetType settings. Each typed constructor
 * chains to the name constructor and then converts its argument to the matching value type. Dates,
 * time spans and GUIDs are stored as text.
 */
using System;
using System.Globalization;

[AttributeUsage(
    AttributeTargets.Field | AttributeTargets.Property,
    AllowMultiple = false,
    Inherited = false)]
sealed class BindingAttribute : Attribute
{

    private string dg_name;
    private IValueBag dg_value;
    private bool dg_required;
    private bool dg_hidden;
    private Type dg_type;

    public BindingAttribute()
        : base()
    {
    }

    public BindingAttribute(string name)
        : this()
    {
        this.SetName(name);
    }

    public BindingAttribute(string name, float value)
        : this(name)
    {
        this.SetValue(new SingleValue(value));
    }

    public BindingAttribute(string name, double value)
        : this(name)
    {
        this.SetValue(new DoubleValue3(value));
    }

    public BindingAttribute(string name, DateTime value)
        : this(name)
    {
        // Converts to UTC before formatting with the invariant culture, so the stored text does
        // not depend on the machine's time zone or culture. A local 12:00 at UTC+2 is stored as
        // 10:00.
        this.SetValue(new TextValue(value.ToUniversalTime().ToString(StringTable2.art(-582801313), CultureInfo.InvariantCulture)));
    }

    public BindingAttribute(string name, TimeSpan value)
        : this(name)
    {
        // Uses TimeSpan's default, culture-independent format: 1 day 2 hours becomes "1.02:00:00".
        this.SetValue(new TextValue(value.ToString()));
    }

    public BindingAttribute(string name, bool value)
        : this(name)
    {
        this.SetValue(new BooleanValue2(value));
    }

    public BindingAttribute(string name, Guid value)
        : this(name)
    {
        this.SetValue(new TextValue(value.ToString(StringTable2.art(-582801369))));
    }

    public BindingAttribute(string name, long value)
        : this(name)
    {
        // Longs are wrapped in ValueBase while ints get IntegerValue3, so the two overloads
        // produce different value types.
        this.SetValue(new ValueBase(value));
    }

    public BindingAttribute(string name, int value)
        : this(name)
    {
        this.SetValue(new IntegerValue3(value));
    }

    public BindingAttribute(string name, string value)
        : this(name)
    {
        this.SetValue(new TextValue(value));
    }

    public string GetName()
    {
        return this.dg_name;
    }

    /// <summary>
    /// Name and value are set only through the constructors. IsRequired, IsHidden and TargetType
    /// can be set as named attribute arguments.
    /// </summary>
    private void SetName(string value)
    {
        this.dg_name = value;
    }

    public IValueBag GetValue()
    {
        return this.dg_value;
    }

    private void SetValue(IValueBag value)
    {
        this.dg_value = value;
    }

    public bool IsRequired
    {
        get
        {
            return this.dg_required;
        }

        set
        {
            this.dg_required = value;
        }
    }

    public bool IsHidden
    {
        get
        {
            return this.dg_hidden;
        }

        set
        {
            this.dg_hidden = value;
        }
    }

    public Type TargetType
    {
        get
        {
            return this.dg_type;
        }

        set
        {
            this.dg_type = value;
        }
    }

}
