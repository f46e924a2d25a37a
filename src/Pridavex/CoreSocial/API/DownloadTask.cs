using System;
using System.Collections.Generic;

internal sealed class DownloadTask : RequestBase
{
    private PackageInfo _info;
    private Session _source;
    private UserModel _target;
    private TimeSpan _timeout;
    private string _name;
    private string _location;
    private Money _signature;
    private uint _size;
    private IEnumerable<TypedEntry> _entries;

    public DownloadTask(PackageInfo info, Session session, IConnectionChannel channel)
        : base(session != null ? session.GetUser() : null, channel)
    {
        if (session == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582808478));
        }

        SetIdentifier(StringTable2.Get(-582783974));
        SetInfo(info);
        SetSource(session);
    }

    public PackageInfo Info()
    {
        return _info;
    }

    private void SetInfo(PackageInfo info)
    {
        _info = info;
    }

    public Session Source()
    {
        return _source;
    }

    private void SetSource(Session source)
    {
        _source = source;
    }

    public UserModel Target()
    {
        return _target;
    }

    private void SetTarget(UserModel target)
    {
        _target = target;
    }

    public TimeSpan Timeout()
    {
        return _timeout;
    }

    private void SetTimeout(TimeSpan timeout)
    {
        _timeout = timeout;
    }

    public string Name()
    {
        return _name;
    }

    private void AssignName(string name)
    {
        _name = name;
    }

    public string Location()
    {
        return _location;
    }

    private void SetLocation(string location)
    {
        _location = location;
    }

    public Money Signature()
    {
        return _signature;
    }

    private void SetSignature(Money signature)
    {
        _signature = signature;
    }

    public uint Size()
    {
        return _size;
    }

    private void SetSize(uint size)
    {
        _size = size;
    }

    public IEnumerable<TypedEntry> Entries()
    {
        return _entries;
    }

    private void SetEntries(IEnumerable<TypedEntry> entries)
    {
        _entries = entries;
    }

    protected override void PrepareRequest()
    {
        SetName(Info() != null && Info().HasName() ? StringTable2.Get(-582783845) + Info().Identifier() + StringTable2.Get(-582788460) : StringTable2.Get(-582788419));
    }

    protected override StepResult CheckPrerequisites()
    {
        if (Source().GetDevice() == null || !Source().GetDevice().HasName())
        {
            throw new InvalidOperationException(StringTable2.Get(-582807829));
        }
        ApiError error;
        if (!AuthenticationTask.TryAuthenticate(Source().GetDevice(), out error))
        {
            SetError(error);
            return StepResult.FinishWithFailure;
        }
        return StepResult.Continue;
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        DeviceInfo device = Source().GetDevice();
        using (((IParameterBinder)session).BeginScope())
        {
            ((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582795436));
            GetSession().WriteOptions(session, device);
        }

        device.ClearModel();
        device.ClearUserName();
    }

    protected override void HandleCustomResponse(ResponseMessage response)
    {
        IValueBag content = response.Content();
        IValueBag priceNode = content.Child(StringTable2.Get(-582795436)).Child(StringTable2.Get(-582778896));

        SetTarget(new UserModel(content.Child(StringTable2.Get(-582795436)), true));
        SetSignature(new Money(priceNode.Child(StringTable2.Get(-582811222), 0L).LongValue(), priceNode.Child(StringTable2.Get(-582801602), (string)null).Text()));
        SetTimeout(new TimeSpan(0, 0, content.Child(StringTable2.Get(-582780851), 3600).IntValue()));
        AssignName(content.Child(StringTable2.Get(-582788505), (string)null).Text());
        SetLocation(content.Child(StringTable2.Get(-582788488), (string)null).Text());
        SetEntries(GetConfiguration().ReadEntries(content.Child(StringTable2.Get(-582795436))));
        SetResult(JobState.FinishedWithSuccess);
    }
}
