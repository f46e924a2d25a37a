/// <summary>
/// Builds request sessions for a fixed base URL. Open checks that the asset exists and has a name,
/// composes a URL from the base, the asset identifier and an optional query, and returns a
/// RequestSender for that URL. The SourceName, SourceLabel and SourceTag accessors return null.
/// </summary>
internal sealed class RequestFactory2 : IUserProfile2
{
    private readonly string baseUrl;

    public RequestFactory2(string baseUrl)
    {
        if (string.IsNullOrEmpty(baseUrl))
        {
            throw new System.ArgumentNullException(StringTable2.Get(-582795636));
        }
        this.baseUrl = baseUrl;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string SourceName()
    {
        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string SourceLabel()
    {
        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string SourceTag()
    {
        return null;
    }

    public IPridavexSession Open(string query, System.Text.Encoding encoding, string contentType, LocalizedAsset asset)
    {
        if (asset == null)
        {
            throw new System.ArgumentNullException(StringTable2.Get(-582795622));
        }
        if (!asset.HasName())
        {
            throw new System.ArgumentNullException(StringTable2.Get(-582795622));
        }
        string url;
        RequestSender sender;
        // The query separator and the query itself are inserted only when the query is non-empty;
        // otherwise both conditional parts are null, which string concatenation treats as empty.
        url = this.baseUrl + StringTable2.Get(-582789867) + asset.GetIdentifier() + ((!string.IsNullOrEmpty(query)) ? StringTable2.Get(-582783891) : null) + ((!string.IsNullOrEmpty(query)) ? query : null) + StringTable2.Get(-582789913);
        sender = new RequestSender(url, System.Text.Encoding.UTF8, (string)null, asset);
        return sender;
    }

    public string Describe(string format)
    {
        return ToString();
    }
}
