/*
 * Holds one cookie's name, domain, path, value, comment, expiry and Secure and HttpOnly flags,
 * with the identifier kept by NamedObject. Constructors set every field except HttpOnly, which
 * only the copy constructor and SetHttpOnly set. The copy constructor duplicates another cookie
 * but takes the HttpOnly flag from its argument. CompareTo orders by expiry in reverse, so sorting
 * puts the latest-expiring cookie first.
 */
using System;

internal sealed class StoredCookie : NamedObject, IComparable<StoredCookie>
{
    private String _name;
    private String _domain;
    private String _path;
    private String _value;
    private String _comment;
    private DateTime _expires;
    private bool _isSecure;
    private bool _isHttpOnly;

    /// <summary>
    /// Empty cookie: null identifier, expiry DateTime.MinValue, both flags false.
    /// </summary>
    internal StoredCookie()
        : base((String) null)
    {
    }

    /// <summary>
    /// HttpOnly is not a parameter here and stays false until SetHttpOnly is called.
    /// </summary>
    internal StoredCookie(String identifier, String name, String domain, String path, String value,
        String comment, DateTime expires, bool isSecure)
        :
            base(identifier)
    {
        SetName(name);
        SetDomain(domain);
        SetPath(path);
        SetValue(value);
        SetComment(comment);
        SetExpires(expires);
        SetSecure(isSecure);
    }

    /// <summary>
    /// base needs the identifier before the body runs, so the conditional avoids dereferencing null
    /// there; a null source then throws in the body.
    /// </summary>
    internal StoredCookie(StoredCookie e, Boolean isHttpOnly)
        : base(e != null ? e.GetIdentifier() : null)
    {
        if (e == null)
        {
            throw new ArgumentNullException("exception");
        }
        SetName(e.GetName());
        SetDomain(e.GetDomain());
        SetPath(e.GetPath());
        SetValue(e.GetValue());
        SetComment(e.GetComment());
        SetExpires(e.GetExpires());
        SetSecure(e.IsSecure());
        SetHttpOnly(isHttpOnly);
    }

    public String GetName()
    {
        return _name;
    }

    private void SetName(String tmp)
    {
        _name = tmp;
    }

    public String GetDomain()
    {
        return _domain;
    }

    private void SetDomain(String tmp)
    {
        _domain = tmp;
    }

    public String GetPath()
    {
        return _path;
    }

    private void SetPath(String tmp)
    {
        _path = tmp;
    }

    public String GetValue()
    {
        return _value;
    }

    private void SetValue(String tmp)
    {
        _value = tmp;
    }

    public String GetComment()
    {
        return _comment;
    }

    private void SetComment(String tmp)
    {
        _comment = tmp;
    }

    public DateTime GetExpires()
    {
        return _expires;
    }

    private void SetExpires(DateTime tmp)
    {
        _expires = tmp;
    }

    public bool IsSecure()
    {
        return _isSecure;
    }

    private void SetSecure(bool tmp)
    {
        _isSecure = tmp;
    }

    public bool IsHttpOnly()
    {
        return _isHttpOnly;
    }

    internal void SetHttpOnly(bool tmp)
    {
        _isHttpOnly = tmp;
    }

    /// <summary>
    /// The arguments are swapped, giving descending order. Example: this expires in 2 days and e in
    /// 1 day, so Compare(e, this) is negative and this sorts first. A null e counts as smaller.
    /// </summary>
    public int CompareTo(StoredCookie e)
    {
        if (e == null)
        {
            return 1;
        }
        return DateTime.Compare(e.GetExpires(), GetExpires());
    }

    public override String ToString()
    {
        return GetName();
    }
}
