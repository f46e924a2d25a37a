using System;

internal class PackageInfo : NamedObject, IDescribable
{
    private ScoreFormatter _package;
    private System.Version _version;
    private string _name;
    private string _publisher;
    private string _channel;
    private uint _priority;
    private string _author;
    private string _description;
    private string _hash;

    internal PackageInfo(string identifier)
        : base(identifier)
    {
    }

    internal PackageInfo(string name, System.Version version, string identifier, string publisher, string channel, uint priority, string author, string description)
        : base(identifier)
    {
        if (version == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582798442));
        }

        SetVersion(version);
        SetDisplayName(name);
        SetPublisher(publisher);
        SetChannel(channel);
        SetPriority(priority);
        SetAuthor(author);
        SetDescription(description);
    }

    internal PackageInfo(IValueBag node)
        : base(node)
    {
    }

    public System.Version Version()
    {
        return _version;
    }

    private void SetVersion(System.Version version)
    {
        _version = version;
    }

    public string Name()
    {
        return _name;
    }

    private void SetDisplayName(string name)
    {
        _name = name;
    }

    public string Publisher()
    {
        return _publisher;
    }

    private void SetPublisher(string publisher)
    {
        _publisher = publisher;
    }

    public string Channel()
    {
        return _channel;
    }

    private void SetChannel(string channel)
    {
        _channel = channel;
    }

    public uint Priority()
    {
        return _priority;
    }

    private void SetPriority(uint priority)
    {
        _priority = priority;
    }

    public string Author()
    {
        return _author;
    }

    private void SetAuthor(string author)
    {
        _author = author;
    }

    public string Description()
    {
        return _description;
    }

    private void SetDescription(string description)
    {
        _description = description;
    }

    protected internal string Hash()
    {
        return _hash;
    }

    protected void SetHash(string hash)
    {
        _hash = hash;
    }

    private bool HasDisplayName()
    {
        return !string.IsNullOrEmpty(Name());
    }

    internal bool HasVersion()
    {
        return Version() != null;
    }

    public ScoreFormatter Package()
    {
        if (_package != null)
        {
            return _package;
        }

        if (Hash() != null)
        {
            _package = new ScoreFormatter(Hash(), Priority());
        }
        else
        {
            string key = CacheStore.ResolveKey(Identifier());
            _package = new ScoreFormatter(key, Priority());
        }

        return _package;
    }

    protected void SetPackage(ScoreFormatter package)
    {
        _package = package;
    }

    internal override void Serialize(ICommandSession session)
    {
        throw new InvalidOperationException(StringTable2.Get(-582807895));
    }

    internal override void Deserialize(IValueBag packageNode)
    {
        SetDisplayName(packageNode.Child(StringTable2.Get(-582804685)).Text());
        SetPublisher(packageNode.Child(StringTable2.Get(-582807928)).Text());
        SetChannel(packageNode.Child(StringTable2.Get(-582808700), (string)null).Text());
        SetVersion(ClientDefaults.ParseVersion(packageNode.Child(StringTable2.Get(-582798442)).Text()));
        SetHash(packageNode.Child(StringTable2.Get(-582807907), (string)null).Text());
        SetPriority(packageNode.Child(StringTable2.Get(-582807945)).UIntValue());
        SetAuthor(packageNode.Child(StringTable2.Get(-582807996), (string)null).Text());
        SetDescription(packageNode.Child(StringTable2.Get(-582807980), (string)null).Text());
    }

    public override string ToString()
    {
        if (!HasDisplayName())
        {
            return Identifier();
        }

        return Name() + StringTable2.Get(-582808021) + (Version() != null ? Version().ToString() : StringTable2.Get(-582808016)) + StringTable2.Get(-582808002) + Identifier() + StringTable2.Get(-582800909);
    }

    string IDescribable.Identifier()
    {
        return Identifier();
    }

    string IDescribable.Kind()
    {
        return StringTable2.Get(-582807146);
    }

    bool IDescribable.HasIdentifier()
    {
        return true;
    }
}
