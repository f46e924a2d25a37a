/*
 * Base for named authenticators whose NamedObject identifier is an authority string. Serialize
 * binds that identifier under the name "authority" inside a Bind scope. WriteContent does only
 * that unless overridden. The value-bag overload always throws, and ToString returns the name.
 */
using System;

internal class AuthenticatorBase : NamedObject
{
    private String _name;

    protected AuthenticatorBase(String authority, String name) : base(authority)
    {
        // The check runs after base(authority), so an empty authority reaches the base constructor
        // before this throws.
        if (String.IsNullOrEmpty(authority))
        {
            throw new ArgumentNullException("authority");
        }
        SetName(name);
    }

    /// <summary>
    /// No authority, so the identifier is null and Serialize would bind null.
    /// </summary>
    protected AuthenticatorBase(String name) : base((String) null)
    {
        SetName(name);
    }

    public String GetName()
    {
        return _name;
    }

    private void SetName(String tmp)
    {
        _name = tmp;
    }

    protected bool HasName4()
    {
        return !String.IsNullOrEmpty(GetName());
    }

    internal override void Serialize(ICommandSession session)
    {
        // The named binding is made inside the scope returned by Bind, which is disposed right
        // after.
        using (((IParameterBinder) session).Bind())
        {
            ((IKeyedBinder) session).BindNamed("authority", GetIdentifier());
        }
    }

    internal virtual void WriteContent(ICommandSession session, Session context)
    {
        Serialize(session);
    }

    internal override void Serialize(IValueBag bag)
    {
        throw new InvalidOperationException();
    }

    public override String ToString()
    {
        return GetName();
    }
}
