/*
 * Runs a three-leg OAuth-style exchange. OnStartAsync posts a request-token request, and
 * OnRequestTokenReceived stores the request token and secret and navigates the session to the
 * token URL. PrepareFor watches navigations and, on an allowed callback, checks for denial or a
 * token mismatch before posting an access-token request. OnAccessTokenReceived stores the final
 * token, secret and verifier, then either posts a refresh request or reports Success. Only one
 * outgoing request is held at a time, so Cancel can abort it. Requests are signed with HMAC-SHA1,
 * either in the URL or in a header depending on _method.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

internal sealed class WebAuthFlow : OperationBase
{
    private readonly String _consumerKey;
    private readonly String _consumerSecret;
    /// <summary>
    /// Separate from the allowedPrefixes given to the base: these feed MatchesCallbackPrefix, and
    /// element 0 is the callback URL written into the authorization header.
    /// </summary>
    private readonly String[] _allowedCallbackPrefixes;
    private readonly String _method;
    /// <summary>
    /// Request token and secret from the first leg; they sign the access-token request and are
    /// compared against the callback's token.
    /// </summary>
    private String _requestToken;
    private String _requestTokenSecret;
    /// <summary>
    /// Final values reported on Success; the token and secret also sign the refresh request.
    /// </summary>
    private String _token;
    private String _tokenSecret;
    private String _verifier;
    private String _realm;
    private String _endpointUrl;
    private String _tokenUrl;
    private String _accessTokenUrl;
    private String _refreshTokenUrl;
    /// <summary>
    /// The request in flight, or null. Each Post is preceded by setting it, and the error,
    /// request-token and access-token handlers clear it.
    /// </summary>
    private IPridavexSession _currentRequest;

    public WebAuthFlow(Credentials credentials, IUserProfile2 authority, String method,
        String[] callbackPrefixes, String consumerKey, String consumerSecret, String endpointUrl,
        String tokenUrl, String accessTokenUrl, String[] allowedPrefixes, String refreshTokenUrl,
        EventHandler<ProviderResponse> requestDidFinish
        )
        : base(credentials, authority, allowedPrefixes, requestDidFinish)
    {
        // Every URL except refreshTokenUrl must be non-empty; an empty refresh URL only skips the
        // refresh step.
        if (authority == null)
        {
            throw new ArgumentNullException("authority");
        }
        if (callbackPrefixes == null || callbackPrefixes.Length == 0)
        {
            throw new ArgumentNullException("url must not be null or empty");
        }
        // Only element 0 is checked, since GetCallbackUrl and the authorization header read that
        // one.
        if (String.IsNullOrEmpty(callbackPrefixes[0]))
        {
            throw new ArgumentNullException("url must not be null or empty", "url[0]");
        }
        if (String.IsNullOrEmpty(method))
        {
            throw new ArgumentNullException("method");
        }
        if (String.IsNullOrEmpty(consumerKey))
        {
            throw new ArgumentNullException("consumerKey");
        }
        if (String.IsNullOrEmpty(consumerSecret))
        {
            throw new ArgumentNullException("consumerSecret");
        }
        if (String.IsNullOrEmpty(endpointUrl))
        {
            throw new ArgumentNullException("consumerCallbackURL");
        }
        if (String.IsNullOrEmpty(tokenUrl))
        {
            throw new ArgumentNullException(StringTable2.art(-582791089));
        }
        if (String.IsNullOrEmpty(accessTokenUrl))
        {
            throw new ArgumentNullException(StringTable2.art(-582791134));
        }
        _method = method;
        _allowedCallbackPrefixes = callbackPrefixes;
        _consumerKey = consumerKey;
        _consumerSecret = consumerSecret;
        SetEndpointUrl(endpointUrl);
        SetTokenUrl(tokenUrl);
        SetAccessTokenUrl(accessTokenUrl);
        SetRefreshTokenUrl(refreshTokenUrl);
    }

    private static readonly DateTime Unix = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc); // Jan 1st, 1970 - UTC
    public String GetRealm()
    {
        return _realm;
    }

    private void SetRealm(String tmp)
    {
        _realm = tmp;
    }

    public String GetCallbackUrl()
    {
        return _allowedCallbackPrefixes[0];
    }

    public String GetEndpointUrl()
    {
        return _endpointUrl;
    }

    private void SetEndpointUrl(String tmp)
    {
        _endpointUrl = tmp;
    }

    public String GetTokenUrl()
    {
        return _tokenUrl;
    }

    private void SetTokenUrl(String tmp)
    {
        _tokenUrl = tmp;
    }

    public String GetAccessTokenUrl()
    {
        return _accessTokenUrl;
    }

    private void SetAccessTokenUrl(String tmp)
    {
        _accessTokenUrl = tmp;
    }

    public String GetRefreshTokenUrl()
    {
        return _refreshTokenUrl;
    }

    private void SetRefreshTokenUrl(String tmp)
    {
        _refreshTokenUrl = tmp;
    }

    private IPridavexSession CurrentRequest()
    {
        return _currentRequest;
    }

    private void SetCurrentRequest(IPridavexSession tmp)
    {
        _currentRequest = tmp;
    }

    public override void Cancel()
    {
        // The base cancellation runs first, then any pending request is aborted and dropped.
        base.Cancel();
        if (CurrentRequest() != null)
        {
            CurrentRequest().Abort();
            SetCurrentRequest(null);
        }
    }

    protected override void OnStartAsync()
    {
        // Handlers are attached before Post so that the reply reaches them whenever it arrives.
        SetCurrentRequest(CreateRequestTokenRequest());
        CurrentRequest().AddDataHandler(OnRequestTokenReceived);
        CurrentRequest().AddErrorHandler(OnRequestFailed);
        ChangeState(AuthState.Started);
        CurrentRequest().Post(_method, BodyMode.None);
    }

    private void OnRequestFailed(object sender, ResponseEventArgs e)
    {
        // One error handler serves all three request kinds and cannot tell which step failed, so
        // it detaches every data handler the flow may have attached.
        e.GetClient().RemoveDataHandler(OnRequestTokenReceived);
        e.GetClient().RemoveDataHandler(OnAccessTokenReceived);
        e.GetClient().RemoveDataHandler(OnRefreshTokenReceived);
        e.GetClient().RemoveErrorHandler(OnRequestFailed);
        SetCurrentRequest(null);
        // The failure message joins the client's error text, the resource id and fixed separator
        // constants.
        RaiseStateChanged(new AuthResultArgs(Owner(), AuthState.Failed,
            e.GetErrorMessage() + StringTable2.art(-582807553) + e.GetResourceId() + StringTable2.art(-582797856)));
    }

    private void OnRequestTokenReceived(object sender, ResponseEventArgs e)
    {
        // Detached first so this client cannot fire these handlers again for a later reply.
        e.GetClient().RemoveDataHandler(OnRequestTokenReceived);
        e.GetClient().RemoveErrorHandler(OnRequestFailed);
        SetCurrentRequest(null);
        // The resource id text is parsed as query pairs, paired with the endpoint URL.
        var response = new ProviderResponse(e.GetResourceId(), ParseQuery(e.GetResourceId()), GetEndpointUrl());
        RaiseError(response);
        // Without a session the request token is not stored and the flow stops with no further
        // state change.
        if (Session() != null)
        {
            _requestToken = response.GetQueryValue("oauth_token");
            _requestTokenSecret = response.GetQueryValue(StringTable2.art(-582791163));
            var newParameters = new Dictionary<String, String>();
            // Both values are escaped before BuildQuery; the callback comes from the base's
            // AllowedPrefixes, not from _allowedCallbackPrefixes.
            newParameters.Add("oauth_token", UrlCodec.EscapeUrl(_requestToken));
            newParameters.Add("oauth_callback", UrlCodec.EscapeUrl(AllowedPrefixes()[0]));
            ChangeState(AuthState.Authenticating);
            Session().Navigate(BuildQuery(GetTokenUrl(), newParameters));
        }
    }

    protected override void PrepareFor(NavigationEventArgs e)
    {
        // A navigation that passes the base's IsAllowedUri continues to the access-token leg;
        // other navigations matter only if they fall outside every callback prefix.
        if (IsAllowedUri(e.Target()))
        {
            ChangeState(AuthState.Authenticated);
            // Only the query part is read here, without TokenFlow's fallback to the fragment.
            Dictionary<String, String> query = ParseQuery(e.Target().Query);
            String denied = query.ContainsKey(StringTable2.art(-582789129)) ? query[StringTable2.art(-582789129)] : null;
            // A missing token key, or a null request token, skips the mismatch check below.
            String token = query.ContainsKey(StringTable2.art(-582789173)) ? query[StringTable2.art(-582789173)] : null;
            // A denial value, or a returned token that differs from the request token ignoring case,
            // is reported as Cancelled rather than continuing.
            if (denied == StringTable2.art(-582789164) || _requestToken != null && token != null
                && String.Compare(_requestToken, token, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                RaiseStateChanged(new AuthResultArgs(Owner(), AuthState.Cancelled, StringTable2.art(-582789205)));
                return;
            }
            // This request is signed with the request token and secret obtained in the first leg.
            SetCurrentRequest(CreateAccessTokenRequest());
            CurrentRequest().AddDataHandler(OnAccessTokenReceived);
            CurrentRequest().AddErrorHandler(OnRequestFailed);
            CurrentRequest().Post(_method, BodyMode.None);
            return;
        }
        // A target outside every callback prefix ends the flow as Cancelled with the same message
        // as a denial; a null target or one starting with a prefix is ignored.
        if (!MatchesCallbackPrefix(e.Target()))
        {
            RaiseStateChanged(new AuthResultArgs(Owner(), AuthState.Cancelled, StringTable2.art(-582789205)));
        }
    }

    /// <summary>
    /// A null URI counts as matching, so navigations without a target never cancel the flow.
    /// </summary>
    private bool MatchesCallbackPrefix(Uri uri)
    {
        if (uri == null)
        {
            return true;
        }
        return MatchesCallbackPrefix(uri.AbsoluteUri);
    }

    private bool MatchesCallbackPrefix(String url)
    {
        if (String.IsNullOrEmpty(url))
        {
            return true;
        }
        foreach (String prefix in _allowedCallbackPrefixes)
        {
            if (url.StartsWith(prefix))
            {
                return true;
            }
        }
        return false;
    }

    private void OnAccessTokenReceived(object sender, ResponseEventArgs e)
    {
        e.GetClient().RemoveDataHandler(OnAccessTokenReceived);
        e.GetClient().RemoveErrorHandler(OnRequestFailed);
        SetCurrentRequest(null);
        // The callback URL attached here comes from the base's AllowedPrefixes, not from the
        // access-token URL.
        var response = new ProviderResponse(e.GetResourceId(), ParseQuery(e.GetResourceId()), AllowedPrefixes()[0]);
        RaiseError(response);
        // A result set during RaiseError ends the flow exactly as given, without reading the
        // parsed values.
        if (response.GetResult() != null)
        {
            RaiseStateChanged(response.GetResult());
            return;
        }
        _token = response.GetQueryValue("oauth_token");
        _tokenSecret = response.GetQueryValue(StringTable2.art(-582791163));
        _verifier = response.GetQueryValue(StringTable2.art(-582807130));
        // The refresh step runs only when a refresh URL exists and the reply carried no verifier;
        // otherwise Success is raised with the three values, any of which may be null.
        if (!String.IsNullOrEmpty(GetRefreshTokenUrl()) && String.IsNullOrEmpty(_verifier))
        {
            SetCurrentRequest(CreateRefreshRequest());
            CurrentRequest().AddDataHandler(OnRefreshTokenReceived);
            CurrentRequest().AddErrorHandler(OnRequestFailed);
            CurrentRequest().Post(_method, BodyMode.None);
            return;
        }
        RaiseStateChanged(new AuthResultArgs(Owner(), _token, _tokenSecret, _verifier, AuthState.Success, StringTable2.art(-582789243)));
    }

    private void OnRefreshTokenReceived(object sender, ResponseEventArgs e)
    {
        // Only a result set during RaiseError decides the outcome; the parsed query values are
        // never read here.
        var response = new ProviderResponse(e.GetResourceId(), ParseQuery(e.GetResourceId()), GetRefreshTokenUrl());
        RaiseError(response);
        if (response.GetResult() != null)
        {
            // On Success, any null field of that result falls back to the access-token values.
            // Example: a result with only a token keeps the stored secret and verifier.
            if (response.GetResult().GetState() == AuthState.Success)
            {
                RaiseStateChanged(new AuthResultArgs(Owner(), response.GetResult().GetToken() ?? _token,
                    response.GetResult().GetTokenSecret() ?? _tokenSecret, response.GetResult().GetVerifier() ?? _verifier,
                    AuthState.Success, StringTable2.art(-582789243)));
                return;
            }
            RaiseStateChanged(response.GetResult());
            return;
        }
        // With no result set, the refresh step is reported as Failed.
        RaiseStateChanged(new AuthResultArgs(Owner(), AuthState.Failed, StringTable2.art(-582789218)));
    }

    private IPridavexSession CreateRequestTokenRequest()
    {
        // For one particular method value the URL stays bare and the signature goes into a header
        // with a content type; for any other value the signed parameters go into the URL and no
        // content type is set.
        IPridavexSession request = Settings().Open(
            _method == StringTable2.art(-582795954)
                ? GetEndpointUrl()
                : BuildSignedUrl(_method, GetEndpointUrl(), _consumerKey, _consumerSecret, null, null),
            Encoding.UTF8, _method == StringTable2.art(-582795954) ? StringTable2.art(-582789260) : null, Context());
        if (_method == StringTable2.art(-582795954))
        {
            request.SetHeader(StringTable2.art(-582796065), BuildAuthorizationHeader(GetEndpointUrl()));
        }
        return request;
    }

    private IPridavexSession CreateAccessTokenRequest()
    {
        IPridavexSession request = Settings().Open(
            _method == StringTable2.art(-582795954)
                ? GetAccessTokenUrl()
                : BuildSignedUrl(_method, GetAccessTokenUrl(), _consumerKey, _consumerSecret, _requestToken, _requestTokenSecret),
            Encoding.UTF8, _method == StringTable2.art(-582795954) ? StringTable2.art(-582789260) : null, Context());
        if (_method == StringTable2.art(-582795954))
        {
            request.SetHeader(StringTable2.art(-582796065), BuildAuthorizationHeader(GetAccessTokenUrl()));
        }
        return request;
    }

    private IPridavexSession CreateRefreshRequest()
    {
        // Null when there is no refresh URL; the only caller checks that first.
        if (String.IsNullOrEmpty(GetRefreshTokenUrl()))
        {
            return null;
        }
        // Signed with the access token and secret, and always sent in the URL whatever _method is.
        Dictionary<String, String> parameters = BuildSignedParameters(_method, GetRefreshTokenUrl(), _consumerKey, _consumerSecret, _token, _tokenSecret);
        IPridavexSession request = Settings().Open(BuildQuery(GetRefreshTokenUrl(), parameters), Encoding.UTF8, null, Context());
        return request;
    }

    protected override void OnStartSync()
    {
        // A sync start sends no request and reports Success at once with empty strings as
        // credentials.
        RaiseStateChanged(new AuthResultArgs(Owner(), String.Empty, String.Empty, String.Empty, AuthState.Success, StringTable2.art(-582789284)));
    }

    /// <summary>
    /// The header is a constant prefix, an optional quoted callback, then each signed parameter as
    /// encoded key, a constant, encoded value and closing quote, joined by a separator. Before the
    /// first leg the request token is null, so no token entry is added and the signing key uses an
    /// empty token secret.
    /// </summary>
    private String BuildAuthorizationHeader(String url)
    {
        Dictionary<String, String> parameters = BuildSignedParameters(_method, url, _consumerKey, _consumerSecret, _requestToken, _requestTokenSecret);
        var header = new StringBuilder(StringTable2.art(-582789320));
        if (!String.IsNullOrEmpty(GetCallbackUrl()))
        {
            header.Append(StringTable2.art(-582789371)).Append(GetCallbackUrl()).Append(StringTable2.art(-582789353));
        }
        int count = 0;
        foreach (KeyValuePair<String, String> parameter in parameters)
        {
            if (count > 0)
            {
                header.Append(StringTable2.art(-582802826));
            }
            header.Append(UrlCodec.UrlEncode(parameter.Key));
            header.Append(StringTable2.art(-582789348));
            header.Append(UrlCodec.UrlEncode(parameter.Value));
            header.Append('"');
            count++;
        }
        return header.ToString();
    }

    private static Dictionary<String, String> BuildBaseParameters(String consumerKey, String token)
    {
        if (String.IsNullOrEmpty(consumerKey))
        {
            throw new ArgumentNullException("consumerKey");
        }
        var parameters = new Dictionary<String, String>();
        DateTime now = DateTime.UtcNow;
        // Whole seconds since 1970, rounded. Example: 1000.4 seconds gives 1000, and with the
        // current millisecond at 250 the second value is a constant prefix followed by 1250.
        double timestamp = Math.Round((now - Unix).TotalSeconds, 0);
        parameters.Add(StringTable2.art(-582789403), consumerKey);
        parameters.Add(StringTable2.art(-582789438), StringTable2.art(-582789424) + (timestamp + now.Millisecond).ToString());
        parameters.Add(StringTable2.art(-582789456), StringTable2.art(-582789491));
        parameters.Add(StringTable2.art(-582789475), timestamp.ToString());
        parameters.Add(StringTable2.art(-582789513), StringTable2.art(-582797638));
        // The token entry appears only when a token exists, so the request-token leg signs without
        // one.
        if (!String.IsNullOrEmpty(token))
        {
            parameters.Add("oauth_token", token);
        }
        return parameters;
    }

    private static String BuildSignatureBase(String method, String url, Dictionary<String, String> parameters)
    {
        if (String.IsNullOrEmpty(method))
        {
            throw new ArgumentNullException("method");
        }
        if (String.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException(StringTable2.art(-582795636));
        }
        // BuildBaseParameters always adds at least five entries, so this throw only guards other
        // callers.
        if (parameters == null || parameters.Count == 0)
        {
            throw new ArgumentNullException(StringTable2.art(-582789557));
        }
        var signatureBase = new StringBuilder();
        var normalizedParameters = new StringBuilder();
        // The result is the upper-cased method, the encoded URL and the encoded normalized
        // parameter string, joined by '&'.
        signatureBase.Append(method.ToUpper());
        signatureBase.Append('&');
        signatureBase.Append(UrlCodec.UrlEncode(url));
        signatureBase.Append('&');
        int count = 0;
        var keys = new List<String>(parameters.Keys);
        // Keys are sorted case-insensitively with the invariant culture. Example: {b=2, A=1}
        // becomes "A=1&b=2" before that whole string is encoded again.
        keys.Sort(StringComparer.InvariantCultureIgnoreCase);
        foreach (String key in keys)
        {
            if (count > 0)
            {
                normalizedParameters.Append('&');
            }
            normalizedParameters.Append(UrlCodec.UrlEncode(key));
            normalizedParameters.Append('=');
            normalizedParameters.Append(UrlCodec.UrlEncode(parameters[key]));
            count++;
        }
        signatureBase.Append(UrlCodec.UrlEncode(normalizedParameters.ToString()));
        return signatureBase.ToString();
    }

    private static String ComputeSignature(String signatureBase, String consumerSecret, String tokenSecret)
    {
        if (String.IsNullOrEmpty(signatureBase))
        {
            throw new ArgumentNullException(StringTable2.art(-582789541));
        }
        if (String.IsNullOrEmpty(consumerSecret))
        {
            throw new ArgumentNullException("consumerSecret");
        }
        // The key is the consumer secret, a constant separator and the token secret, or an empty
        // string. HMAC-SHA1 runs over the UTF-8 bytes, and the hash is returned as Base64.
        String key = consumerSecret + StringTable2.art(-582789585) + (tokenSecret ?? String.Empty);
        using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
        {
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(signatureBase)));
        }
    }

    private static Dictionary<String, String> BuildSignedParameters(String method, String url, String consumerKey,
        String consumerSecret, String token, String tokenSecret)
    {
        Dictionary<String, String> parameters = BuildBaseParameters(consumerKey, token);
        String signatureBase = BuildSignatureBase(method, url, parameters);
        // The signature is added after the base string is built, so it is not part of what it
        // signs.
        parameters.Add(StringTable2.art(-582789577), ComputeSignature(signatureBase, consumerSecret, tokenSecret));
        return parameters;
    }

    private static String BuildSignedUrl(String method, String url, String consumerKey, String consumerSecret,
        String token, String tokenSecret)
    {
        // The signature covers the bare URL, and the signed parameters are appended as its query
        // afterwards.
        return BuildQuery(url, BuildSignedParameters(method, url, consumerKey, consumerSecret, token, tokenSecret));
    }
}
