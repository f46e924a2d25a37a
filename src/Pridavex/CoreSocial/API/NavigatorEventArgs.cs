/*
 * Carries a key and an optional value to navigator event handlers. ToString returns only the key.
 */
using System;

internal sealed class NavigatorEventArgs : EventArgs
{
    private string _key;
    private string _value;

    /// <summary>
    /// The navigator listener passes a null value for error events.
    /// </summary>
    internal NavigatorEventArgs(string key, string value)
    {
        setKey(key);
        setValue(value);
    }

    public string GetKey()
    {
        return _key;
    }

    private void setKey(string key)
    {
        _key = key;
    }

    public string GetValue()
    {
        return _value;
    }

    private void setValue(string value)
    {
        _value = value;
    }

    public override string ToString()
    {
        return GetKey();
    }
}
