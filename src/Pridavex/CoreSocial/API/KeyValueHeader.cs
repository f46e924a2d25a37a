/*
 * Carries one key/value pair and writes it to a command session as two named bindings.
 */
using System;

internal sealed class KeyValueHeader : PayloadWriter
{
    private readonly string key;
    private readonly string value;
    
    public KeyValueHeader(string key, string value)
    {
        // Empty strings are rejected as well as null, both with ArgumentNullException.
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentNullException(StringTable2.art(-582787421));
        }
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException(StringTable2.art(-582787408));
        }
        this.key = key;
        this.value = value;
    }
    
    internal override void Write(ICommandSession session)
    {
        session.BindNamed(StringTable2.art(-582787456), this.key);
        session.BindNamed(StringTable2.art(-582787433), this.value);
    }
}
