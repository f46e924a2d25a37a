/*
 * Holds a host:segment:payload token, either parsed from text or built from its three parts. The
 * payload can be read as a string, as an int, as base64 bytes, or as JSON that is parsed once and
 * cached.
 */
using System;
using System.Text;

internal sealed class PrefixedToken
{

    private IValueBag payloadNode;
    private string host;
    private string segment;
    private string payload;

    /// <summary>
    /// Only the host is required, and segment and payload may be null.
    /// </summary>
    public PrefixedToken(string host, string segment, string payload)
    {
        if (string.IsNullOrEmpty(host))
        {
            throw new ArgumentNullException(StringTable2.Get(-582804685));
        }
        SetHost(host);
        SetSegment(segment);
        SetPayload(payload);
    }

    public PrefixedToken(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            throw new ArgumentNullException(StringTable2.Get(-582791308));
        }
        // The host must be non-empty, because a colon at index 0 is rejected, and a second colon
        // must follow. Only the first two colons split the text, so "h::x:y" gives host "h", a
        // null segment and payload "x:y".
        int num = text.IndexOf(':');
        if (num <= 0)
        {
            throw new FormatException(StringTable2.Get(-582791357));
        }
        SetHost(text.Substring(0, num));
        num++;
        int num2 = text.IndexOf(':', num);
        if (num2 < 0)
        {
            throw new FormatException(StringTable2.Get(-582791336));
        }
        // An empty segment or payload is stored as null, not as an empty string.
        SetSegment(num == num2 ? null : text.Substring(num, num2 - num));
        num2++;
        SetPayload(num2 >= text.Length ? null : text.Substring(num2));
    }

    public string GetHost()
    {
        return host;
    }

    private void SetHost(string value)
    {
        this.host = value;
    }

    public string GetSegment()
    {
        return segment;
    }

    private void SetSegment(string value)
    {
        this.segment = value;
    }

    public string GetPayload()
    {
        return payload;
    }

    private void SetPayload(string value)
    {
        this.payload = value;
    }

    /// <summary>
    /// Empty or null parts are written as nothing between the colons, and each token ends with a
    /// line break.
    /// </summary>
    public void AppendTo(StringBuilder builder)
    {
        builder.Append(GetHost()).Append(':');
        if (!string.IsNullOrEmpty(GetSegment()))
        {
            builder.Append(GetSegment());
        }
        builder.Append(':');
        if (!string.IsNullOrEmpty(GetPayload()))
        {
            builder.Append(GetPayload());
        }
        builder.AppendLine();
    }

    public override string ToString()
    {
        // Unlike AppendTo, the parts are joined with a looked-up separator and no line break is
        // added.
        return GetHost() + StringTable2.Get(-582796202) + GetSegment() + StringTable2.Get(-582796202) + GetPayload();
    }

    public bool HasPayload()
    {
        return !string.IsNullOrEmpty(GetPayload());
    }

    public bool MatchesHost(string value)
    {
        // An empty or null value matches only a token whose host is empty. Otherwise the
        // comparison is culture-invariant and case-sensitive.
        if (string.IsNullOrEmpty(value))
        {
            return string.IsNullOrEmpty(GetHost());
        }
        return !string.IsNullOrEmpty(GetHost()) && string.Compare(GetHost(), value, StringComparison.InvariantCulture) == 0;
    }

    public int GetPayloadInt()
    {
        // int.Parse throws if the payload is null or not a number.
        return int.Parse(GetPayload());
    }

    public IValueBag GetPayloadNode()
    {
        if (!HasPayload())
        {
            return null;
        }
        // The payload is set only by the constructors, so the cached parse stays valid for the
        // life of the token.
        if (payloadNode != null)
        {
            return payloadNode;
        }
        JsonParser parser = new JsonParser();
        payloadNode = parser.Parse(GetPayload());
        return payloadNode;
    }

    public byte[] GetPayloadBytes()
    {
        if (!HasPayload())
        {
            return null;
        }
        return Convert.FromBase64String(GetPayload());
    }
}
