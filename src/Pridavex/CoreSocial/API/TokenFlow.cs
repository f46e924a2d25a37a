/*
 * Runs a browser-redirect flow from two prepared URLs: the authorization query and the token
 * query, each built from a URL and its parameters. An async start navigates the session to the
 * authorization query, and a sync start navigates to the token query. Each navigation reaches
 * PrepareFor, which parses allowed callback URIs into a ProviderResponse. RaiseError then gets
 * that response, and a result set on it is used as is; otherwise the reply is classified by a
 * cancel marker or by which prepared query the callback URL prefix-matches. Any parsed result
 * moves the state to Authenticated before it is raised.
 */
using System;
using System.Collections.Generic;

internal sealed class TokenFlow : OperationBase
{
    private String _authorizationQuery;
    private String _tokenQuery;

    public TokenFlow(Credentials credentials, String authorizationUrl, Dictionary<String, String> authorizationParameters,
        String tokenUrl, Dictionary<String, String> tokenParameters, String[] allowedCallbackPrefixes,
        EventHandler<ProviderResponse> requestDidFinish
        )
        : base(credentials, null, allowedCallbackPrefixes, requestDidFinish)
    {
        // Both queries are fixed here; their setters are private and called nowhere else.
        SetAuthorizationQuery(BuildQuery(authorizationUrl, authorizationParameters));
        SetTokenQuery(BuildQuery(tokenUrl, tokenParameters));
        Prepare();
    }

    protected override void OnStartAsync()
    {
        // Without a session the start does nothing and the state does not change.
        if (Session() != null)
        {
            ChangeState(AuthState.Started);
            // Started and Authenticating are raised back to back before the navigation begins.
            ChangeState(AuthState.Authenticating);
            Session().Navigate(GetAuthorizationQuery());
        }
    }

    protected override void OnStartSync()
    {
        if (Session() != null)
        {
            ChangeState(AuthState.Started);
            Session().Navigate(GetTokenQuery());
        }
    }

    protected override void PrepareFor(NavigationEventArgs e)
    {
        // A null result means the navigation was not a callback this flow handles, and it is
        // ignored.
        AuthResultArgs result = ParseCallback(e.Target(), e.Tag());
        if (result != null)
        {
            ChangeState(AuthState.Authenticated);
            RaiseStateChanged(result);
        }
    }

    public String GetAuthorizationQuery()
    {
        return _authorizationQuery;
    }

    private void SetAuthorizationQuery(String tmp)
    {
        _authorizationQuery = tmp;
    }

    public String GetTokenQuery()
    {
        return _tokenQuery;
    }

    private void SetTokenQuery(String tmp)
    {
        _tokenQuery = tmp;
    }

    public AuthResultArgs ParseCallback(Uri uri, String tag)
    {
        // Null here tells PrepareFor to ignore the navigation.
        if (uri == null || !HasFailureHandler())
        {
            return null;
        }
        if (!IsAllowedUri(uri))
        {
            return null;
        }
        // Falls back to the URI fragment only when the query part is empty.
        String query = String.IsNullOrEmpty(uri.Query) ? uri.Fragment : uri.Query;
        var response = new ProviderResponse(query, ParseQuery(query), StripQueryString(tag));
        RaiseError(response);
        if (response.GetResult() == null)
        {
            return EvaluateResponse(response);
        }
        return response.GetResult();
    }

    private AuthResultArgs EvaluateResponse(ProviderResponse response)
    {
        // The cancel-marker test runs before any URL matching, so a marked reply is Cancelled even
        // if its URL matches; its message is read from a separate key.
        if (response.GetQuery().Count > 0 && response.GetQueryValue(StringTable2.art(-582789623)) == StringTable2.art(-582789604))
        {
            return new AuthResultArgs(Owner(), AuthState.Cancelled, response.GetQueryValue(StringTable2.art(-582789646)));
        }
        // Only the first min(length) characters are compared, ignoring case, so either string
        // being a prefix of the other counts as a match. Example: a 12-character callback URL
        // matches a longer authorization query that begins with those 12 characters. The state is
        // Success only if a particular key has a non-empty value, and that value becomes the
        // token.
        if (String.Compare(response.GetCallbackUrl(), 0, GetAuthorizationQuery(), 0,
                Math.Min(response.GetCallbackUrl().Length, GetAuthorizationQuery().Length),
                StringComparison.InvariantCultureIgnoreCase) == 0)
        {
            return new AuthResultArgs(Owner(), response.GetQueryValue(StringTable2.art(-582789686)), null, null,
                String.IsNullOrEmpty(response.GetQueryValue(StringTable2.art(-582789686))) ? AuthState.Failed : AuthState.Success,
                null);
        }
        // A match on the token query gives Success with a fixed message and no token.
        if (String.Compare(response.GetCallbackUrl(), 0, GetTokenQuery(), 0,
                Math.Min(response.GetCallbackUrl().Length, GetTokenQuery().Length),
                StringComparison.InvariantCultureIgnoreCase) == 0)
        {
            return new AuthResultArgs(Owner(), AuthState.Success, StringTable2.art(-582789671));
        }
        // No rule matched, so PrepareFor raises nothing.
        return null;
    }
}
