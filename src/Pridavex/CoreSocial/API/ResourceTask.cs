using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ResourceTask : PagedListRequest
{
    private string _path;
    private QueryBuilder _provider;
    private int _count;

    public ResourceTask(PackageInfo info, UserModel user, string path, QueryBuilder provider, IConnectionChannel channel)
        : base(info, user, channel)
    {
        if (provider == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582788623));
        }
        if (!provider.SkipCredentials() && info == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582807146));
        }
        if (!provider.SkipCredentials() && !info.HasName())
        {
            throw new ArgumentOutOfRangeException(StringTable2.Get(-582807146));
        }

        SetPath(path);
        SetProvider(provider);
        SetCursor(new LongRange(0, provider.GetTimeout()));
        SetFilter(provider.BuildQuery(path, info));
    }

    public string Path()
    {
        return _path;
    }

    private void SetPath(string path)
    {
        _path = path;
    }

    public QueryBuilder Provider()
    {
        return _provider;
    }

    private void SetProvider(QueryBuilder provider)
    {
        _provider = provider;
    }

    public int Count()
    {
        return _count;
    }

    private void SetCount(int count)
    {
        _count = count;
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder)session).BeginScope())
        {
            ((IKeyedBinder)session).BindNamed(StringTable2.Get(-582786284), Cursor().Start());
            if (Cursor().Length() > 0u)
            {
                ((IKeyedBinder)session).BindNamed(StringTable2.Get(-582788669), Cursor().Length());
                ((IKeyedBinder)session).BindNamed(StringTable2.Get(-582780525), Cursor().Length());
            }
            if (Filter() != null)
            {
                ((IKeyedBinder)session).UnbindNamed(StringTable2.Get(-582785206));
                Filter().Write(session, GetExecutor().AutoReconnect());
            }
        }
    }

    protected override StepResult CheckPrerequisites()
    {
        StepResult result = base.CheckPrerequisites();
        if (result != StepResult.Continue)
        {
            return result;
        }
        if (string.IsNullOrEmpty(Path()) || string.IsNullOrEmpty(Path().Trim()))
        {
            HandleCustomResponse(null);
            return StepResult.FinishWithSuccess;
        }
        return StepResult.Continue;
    }

    protected override void PrepareRequest()
    {
        SetName(Provider().SkipCredentials() ? StringTable2.Get(-582788648) : StringTable2.Get(-582783845) + Session().Identifier() + StringTable2.Get(-582788657));
    }

    protected override IList LoadItems(ResponseMessage response)
    {
        List<UserModel> list = new List<UserModel>();
        if (response != null && response.Content() != null && response.Content().IsNull())
        {
            UserModel user;
            foreach (IValueBag node in response.Content().Children())
            {
                if (node.HasChild(StringTable2.Get(-582795436)))
                {
                    user = new UserModel(node.Child(StringTable2.Get(-582795436)), false);
                    if (GetSession().NameEquals(user.Identifier()))
                    {
                        user = GetSession();
                    }
                    list.Add(user);
                }
            }
        }
        return list;
    }

    protected override void OnResponseProcessed(ResponseMessage response)
    {
        if (Items() == null || Items().Count == 0)
        {
            if (response != null && response.Content() != null && response.Content().HasChild(StringTable2.Get(-582788691)))
            {
                SetCount(response.Content().Child(StringTable2.Get(-582788691)).IntValue());
                SetTruncated(Count() >= Cursor().Length());
                return;
            }

            SetCount(Items() != null ? Items().Count : 0);
            SetTruncated(false);
        }
    }
}
