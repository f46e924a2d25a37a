/*
 * Carries the outcome of one authentication step: the credentials it belongs to, an AuthState, an
 * optional message and, for steps that produce them, a token, token secret and verifier. All
 * values are set once in a constructor through private setters, so callers can only read them.
 * IsTerminal tells listeners whether the state ends the flow. ToString joins whichever credential
 * strings are non-empty.
 */
using System;
using System.Text;

internal sealed class AuthResultArgs : EventArgs
{
    private Credentials _provider;
    private String _token;
    private String _tokenSecret;
    private String _verifier;
    private AuthState _state;
    private String _message;

    /// <summary>
    /// Full form, used when a step yields credentials; any of the three strings may be null or
    /// empty, and ToString skips those.
    /// </summary>
    public AuthResultArgs(Credentials provider, String token, String tokenSecret, String verifier, AuthState state, String message)
    {
        SetProvider(provider);
        SetToken(token);
        SetTokenSecret(tokenSecret);
        SetVerifier(verifier);
        SetState(state);
        SetMessage(message);
    }

    /// <summary>
    /// Short form for states that carry no credentials, so token, token secret and verifier stay
    /// null.
    /// </summary>
    public AuthResultArgs(Credentials provider, AuthState state, String message)
    {
        SetProvider(provider);
        SetState(state);
        SetMessage(message);
    }

    public Credentials GetProvider()
    {
        return _provider;
    }

    private void SetProvider(Credentials tmp)
    {
        _provider = tmp;
    }

    public String GetToken()
    {
        return _token;
    }

    private void SetToken(String tmp)
    {
        _token = tmp;
    }

    public String GetTokenSecret()
    {
        return _tokenSecret;
    }

    private void SetTokenSecret(String tmp)
    {
        _tokenSecret = tmp;
    }

    public String GetVerifier()
    {
        return _verifier;
    }

    private void SetVerifier(String tmp)
    {
        _verifier = tmp;
    }

    public AuthState GetState()
    {
        return _state;
    }

    private void SetState(AuthState tmp)
    {
        _state = tmp;
    }

    public String GetMessage()
    {
        return _message;
    }

    private void SetMessage(String tmp)
    {
        _message = tmp;
    }
    /// <summary>
    /// Authenticated does not count as terminal here, since the redirect flows go on to raise another
    /// result after it.
    /// </summary>
    public Boolean IsTerminal()
    {
        return GetState() == AuthState.Cancelled ||
            GetState() == AuthState.Failed ||
            GetState() == AuthState.Success;
    }

    /// <summary>
    /// Parts appear in a fixed order (verifier, token, token secret), each after its own label
    /// constant; with none present the result is an empty string.
    /// </summary>
    public override String ToString()
    {
        var builder = new StringBuilder();
        // count records whether a part has been written yet, so the separator goes only between
        // parts. Example: verifier empty, token and secret set gives token part, separator, secret
        // part.
        int count = 0;
        if (!String.IsNullOrEmpty(GetVerifier()))
        {
            builder.Append(StringTable2.art(-582789705)).Append(GetVerifier());
            count++;
        }
        if (!String.IsNullOrEmpty(GetToken()))
        {
            if (count > 0)
            {
                builder.Append(StringTable2.art(-582802826));
            }
            builder.Append(StringTable2.art(-582789754)).Append(GetToken());
            count++;
        }
        // The secret is always the last part, so count is not incremented after it.
        if (!String.IsNullOrEmpty(GetTokenSecret()))
        {
            if (count > 0)
            {
                builder.Append(StringTable2.art(-582802826));
            }
            builder.Append(StringTable2.art(-582789744)).Append(GetTokenSecret());
        }
        return builder.ToString();
    }
}
