/*
 * Holds a string value together with a creation time, a lifetime and a last-seen time. The entry
 * counts as expired once more local clock time than the lifetime has passed since construction.
 */
using System;

internal sealed class ExpirationTimer
{
    private DateTime _created;
    private TimeSpan _lifetime;
    private string _value;
    /// <summary>
    /// The constructor does not set this, so it stays default(DateTime) until SetLastSeen is
    /// called.
    /// </summary>
    private DateTime _lastSeen;

    public ExpirationTimer(TimeSpan lifetime)
    {
        setCreated(DateTime.Now);
        setLifetime(lifetime);
    }

    public DateTime GetCreated()
    {
        return _created;
    }

    private void setCreated(DateTime created)
    {
        _created = created;
    }

    public TimeSpan GetLifetime()
    {
        return _lifetime;
    }

    private void setLifetime(TimeSpan lifetime)
    {
        _lifetime = lifetime;
    }

    public bool IsExpired()
    {
        // Uses local DateTime.Now. At exactly the lifetime the entry is not yet expired.
        return DateTime.Now - GetCreated() > GetLifetime();
    }

    public bool HasValue()
    {
        // Null and empty strings both count as no value.
        return !string.IsNullOrEmpty(GetValue());
    }

    public string GetValue()
    {
        return _value;
    }

    public void SetValue(string value)
    {
        _value = value;
    }

    public DateTime GetLastSeen()
    {
        return _lastSeen;
    }

    public void SetLastSeen(DateTime lastSeen)
    {
        _lastSeen = lastSeen;
    }
}
