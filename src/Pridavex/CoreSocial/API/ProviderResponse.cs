/*
 * Wraps one provider reply: the raw query text, its parsed key/value pairs, the callback URL it
 * relates to, and a result slot that anyone holding the object can fill through SetResult.
 * TokenFlow and WebAuthFlow read GetResult after passing the response to RaiseError and, where
 * they check it, a non-null result takes precedence over their own evaluation.
 */
using System;
using System.Collections.Generic;

internal sealed class ProviderResponse : EventArgs
{
    private String _requestUrl;
    private Dictionary<String, String> _query;
    private String _callbackUrl;
    private AuthResultArgs _result;

    public ProviderResponse(String requestUrl, Dictionary<String, String> query, String callbackUrl)
    {
        SetRequestUrl(requestUrl);
        // A null query becomes an empty dictionary, so GetQuery and GetQueryValue never see null.
        SetQuery(query ?? new Dictionary<String, String>());
        SetCallbackUrl(callbackUrl);
    }

    public String GetRequestUrl()
    {
        return _requestUrl;
    }

    private void SetRequestUrl(String tmp)
    {
        _requestUrl = tmp;
    }

    public Dictionary<String, String> GetQuery()
    {
        return _query;
    }

    private void SetQuery(Dictionary<String, String> tmp)
    {
        _query = tmp;
    }

    public String GetCallbackUrl()
    {
        return _callbackUrl;
    }

    private void SetCallbackUrl(String tmp)
    {
        _callbackUrl = tmp;
    }

    public AuthResultArgs GetResult()
    {
        return _result;
    }

    public void SetResult(AuthResultArgs tmp)
    {
        _result = tmp;
    }

    /// <summary>
    /// A missing key yields null rather than an exception.
    /// </summary>
    public String GetQueryValue(String key)
    {
        String value;
        if (GetQuery().TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }
}
