internal abstract class OptionsNode : NamedObject
{
    private StructuredData _options;

    internal OptionsNode(string identifier)
        : base(identifier)
    {
    }

    internal OptionsNode(IValueBag node)
        : base(node)
    {
    }

    internal OptionsNode(string identifier, IValueBag node)
        : base(identifier, node)
    {
    }

    public StructuredData Options()
    {
        if (_options == null)
        {
            _options = new StructuredData(1);
        }
        return _options;
    }

    protected void SetOptions(StructuredData options)
    {
        _options = options;
    }
}
