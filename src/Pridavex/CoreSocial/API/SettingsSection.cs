internal sealed class SettingsSection : NamedObject
{
    private bool _isEnabled;
    private string _name;
    private string _description;
    private Money[] _entries;

    internal SettingsSection(IValueBag data) : base(data)
    {
    }

    public bool IsEnabled()
    {
        return _isEnabled;
    }

    public string GetName()
    {
        return _name;
    }

    public string GetDescription()
    {
        return _description;
    }

    public Money[] GetEntries()
    {
        return _entries;
    }

    internal override void ReadFrom(IValueBag data)
    {
        // Missing keys give null names, false for the enabled flag and an empty entry list, never
        // a null one.
        _name = data.Get(StringTable2.GetString(-582804685), (string)null).GetValue();
        _description = data.Get(StringTable2.GetString(-582808700), (string)null).GetValue();
        _isEnabled = data.Get(StringTable2.GetString(-582809716), false).GetValue();

        IValueBag list = data.Get(StringTable2.GetString(-582809698), (IValueBag)null);
        if (list != null && list.GetItems() != null)
        {
            // The array is sized from the count and filled from the items, so both must agree or
            // the index runs past the end.
            var values = new ConfigValue[list.GetCount()];
            int index = 0;
            foreach (IValueBag item in list.GetItems())
            {
                values[index++] = new ConfigValue(item.Get(StringTable2.GetString(-582809181)));
            }

            _entries = values;
            return;
        }

        _entries = new Money[0];
    }

    internal override void WriteTo(ICommandSession session)
    {
    }
}
