/*
 * Holds one element's name, label, id, kind, required flag and opaque tag, plus two optional
 * nested IMessageHandler children, and writes them into an ICommandSession through
 * __n7b61ac81a49388edbff00ec3. Each new instance starts as required, takes the constructor's path
 * as its name, gets a fixed string-table kind, and takes the next value of a shared counter as its
 * id. Subclasses pass their own name and can hook in through WriteExtra and the two empty Visit
 * methods.
 */
using System.Globalization;

using Pridavex.CoreSocial.API;

internal class Element : IMessageHandler
{
    /// <summary>
    /// Static, so numbering runs across all subclasses. The first element built gets id "1", the
    /// next "2", and so on, and the counter is never reset.
    /// </summary>
    protected static long instanceCount;

    public Element(string path, IMessageHandler element, IMessageHandler errorElement)
    {
        SetRequired(true);
        SetKind(StringTable2.art(-582795954));
        SetName(path);
        instanceCount++;
        SetId(instanceCount.ToString(CultureInfo.InvariantCulture));
        this.element = element;
        this.errorElement = errorElement;
    }

    public string GetId()
    {
        return id;
    }

    public void SetId(string value)
    {
        id = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public bool IsRequired()
    {
        return required;
    }

    public void SetRequired(bool value)
    {
        required = value;
    }

    public string GetKind()
    {
        return kind;
    }

    public void SetKind(string value)
    {
        kind = value;
    }

    public object Tag()
    {
        return tag;
    }

    public void SetTag(object value)
    {
        tag = value;
    }

    protected bool HasFirst()
    {
        return element != null;
    }

    protected bool HasSecond()
    {
        return errorElement != null;
    }

    protected virtual void WriteExtra(ICommandSession builder)
    {
    }

    public virtual void VisitNode(ResponseMessage response)
    {
    }

    public virtual void VisitResponse(ResponseEventArgs error)
    {
    }

    /// <summary>
    /// A null builder is ignored. "id" carries the name, while the id field goes under "execution",
    /// and "action" and "execution" are bound only when non-null. Each child writes itself into the
    /// same builder right after its key is unbound, WriteExtra runs between the two children, and
    /// BeginTransaction is called last.
    /// </summary>
    public void __n7b61ac81a49388edbff00ec3(ICommandSession builder)
    {
        if (builder == null)
        {
            return;
        }

        builder.__nbc3a0ae68d1a956841f0f7f8();
        ((IKeyedBinder)builder).BindNamed("id", GetName());
        if (GetLabel() != null)
        {
            ((IKeyedBinder)builder).BindNamed("action", GetLabel());
        }
        if (GetId() != null)
        {
            ((IKeyedBinder)builder).BindNamed("execution", GetId());
        }
        if (HasFirst())
        {
            ((IKeyedBinder)builder).UnbindNamed("element");
            element.__n7b61ac81a49388edbff00ec3(builder);
        }
        WriteExtra(builder);
        if (HasSecond())
        {
            ((IKeyedBinder)builder).UnbindNamed("error");
            errorElement.__n7b61ac81a49388edbff00ec3(builder);
        }

        builder.BeginTransaction();
    }

    private readonly IMessageHandler element;
    private readonly IMessageHandler errorElement;
    private string id;
    private string label;
    private string name;
    private bool required;
    private string kind;
    private object tag;
}
