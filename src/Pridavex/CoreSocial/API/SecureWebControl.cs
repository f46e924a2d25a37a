/*
 * Sets up a ControlBase connection from a Session and a request factory, then hooks a process-wide
 * TLS certificate check. The constructor validates its arguments, feeds session and factory values
 * to the base through ti and tj, and registers ValidateCertificate with ServicePointManager.
 * Connect and SetAutoReconnect pass a device manifest to the base; Open and OpenWithToken forward
 * credentials. On each dispatch and pre-render step, UpdateConsumerKey copies a response field
 * into the session, or passes null when the state is not Finished.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

internal sealed class SecureWebControl : ControlBase, IDisposable, IConnectionChannel
{
    private PackageInfo config;

    private Session session;

    private static readonly object certificateCheckLock = new object();

    private static RemoteCertificateValidationCallback certificateCheck;

    public SecureWebControl(Session session, IUserProfile2 requestFactory, string requestUrl) : 
            base(((requestFactory != null) ? requestFactory.Open(null, null, null, ((session != null) ? session.GetProfile() : null)) : null))
    {
        // The base constructor argument is built before these checks run. It calls
        // requestFactory.Open with the session's profile, or passes null when requestFactory is
        // null.
        if (session == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582808478));
        }

        if (requestFactory == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582781776));
        }

        // A factory with a null or empty SourceName is rejected with ArgumentOutOfRangeException.
        if (String.IsNullOrEmpty(requestFactory.SourceName()))
        {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582781776), StringTable2.art(-582781815));
        }

        this.ti(session.GetConsumerSecret());
        this.tj(requestFactory.SourceLabel());
        this.SetSession(session);

        this.ti(StringTable2.art(-582781856), requestFactory.SourceName());

        // The second entry is added only when a tag or a URL is present; a non-null tag is
        // preferred over requestUrl.
        if (!String.IsNullOrEmpty(requestFactory.SourceTag()) || !String.IsNullOrEmpty(requestUrl))
        {
            this.ti(StringTable2.art(-582781886), requestFactory.SourceTag() ?? requestUrl);
        }

        this.RegisterCertificateCheck();
    }

    public SecureWebControl(Session session, String requestUrl) : this(session, session.GetSourceId(), requestUrl)
    {
    }

    /// <summary>
    /// Builds a Session from client defaults, a fresh RequestFactory and a LocalizedAsset, with a
    /// fixed URL string from StringTable2.
    /// </summary>
    internal SecureWebControl() : this(new Session(null, ClientDefaults.CreateDefaultSource(), (new RequestFactory()), ClientDefaults.CreateFallbackSource(), null, (new LocalizedAsset())), StringTable2.art(-582779895))
    {
    }

    private void RegisterCertificateCheck()
    {
        try
        {
            // The callback is process-wide. Each instance replaces the delegate added by the previous
            // one, so only one is held. A multicast call returns the last delegate's result.
            lock (certificateCheckLock)
            {
                // On the first call certificateCheck is null, so Delegate.Remove returns the
                // current callback unchanged and only the new check is appended.
                RemoteCertificateValidationCallback check = new RemoteCertificateValidationCallback(this.ValidateCertificate);
                ServicePointManager.ServerCertificateValidationCallback =
                    (RemoteCertificateValidationCallback)Delegate.Combine(Delegate.Remove(ServicePointManager.ServerCertificateValidationCallback, certificateCheck),
                                                                      check);
                certificateCheck = check;
            }
        }
        catch (Exception e)
        {
        }
    }

    private bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
    {
        bool result;

        try
        {
            // Any failure while reading or parsing the certificate, including a null certificate,
            // lands in the catch and rejects it.
            DateTime effectiveDate = DateTime.Parse(certificate.GetEffectiveDateString());
            DateTime validFrom = effectiveDate.ToLocalTime();
            DateTime validTo = DateTime.Parse(certificate.GetExpirationDateString()).ToLocalTime();
            DateTime now = System.DateTime.Now;

            // Rejects on any SslPolicyErrors flag, or when the local clock falls outside the
            // validity window.
            if (errors != SslPolicyErrors.None || validFrom > now || validTo < now)
            {
                result = false;
            }
            else
            {
                // A match at index 0 and no match (-1) both reject; only a match starting at
                // position 1 or later accepts.
                result = certificate.Subject.IndexOf(StringTable2.art(-582781860)) > 0;
            }
        }
        catch (Exception e)
        {
            result = false;
        }

        return result;
    }

    public void Connect(PackageInfo userAgent, bool sendNow)
    {
        if (userAgent == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582807146));
        }

        // The config is stored before the base call, so Config() already returns userAgent even if
        // that call throws.
        this.SetConfig(userAgent);

        this.ti(FlagSet.Device, null, new PackageManifest(userAgent), sendNow);
    }

    public void Initialize(Version version, string platformName, string major, string minor, bool sent)
    {
        this.Connect(new LocalizedAsset(version, platformName, major, minor), sent);
    }

    public void SetAutoReconnect(bool sent)
    {
        // Clears the stored config and passes an empty PackageManifest instead.
        this.SetConfig((PackageInfo)null);

        this.ti(FlagSet.Device, null, new PackageManifest(), sent);
    }

    public void Open(RequestBase credentials, bool sendNow)
    {
        // The cast throws InvalidCastException when credentials is not an Element.
        this.ti((Element) credentials, sendNow);
    }

    public void OpenWithToken(RequestBase credentials, string password, bool sendNow)
    {
        this.ti((Element) credentials, password, sendNow);
    }

    public PackageInfo Config()
    {
        return this.config;
    }

    private void SetConfig(PackageInfo value)
    {
        this.config = value;
    }

    public string ConsumerKey()
    {
        return this.CurrentSession().GetConsumerKey();
    }

    private void SetConsumerKey(string value)
    {
        // Stores the key together with this control's ClientID on the session.
        this.CurrentSession().SetCredentials(value, this.ClientID);
    }

    public Session CurrentSession()
    {
        return this.session;
    }

    private void SetSession(Session value)
    {
        this.session = value;
    }

    public bool IsFinished()
    {
        return (this.cdg() == ConnectionState.Finished);
    }

    protected override ResponseMessage CreateWriter(IValueBag response)
    {
        return new StringAttributeLoader(response);
    }

    [System.Diagnostics.DebuggerStepThrough]
    protected override bool Dispatch(Element credentials, ResponseMessage content)
    {
        // The key is updated before base.Dispatch, so the base sees the new key.
        this.UpdateConsumerKey(content);

        return base.Dispatch(credentials, content);
    }

    protected override void OnPreRender(ConnectionArgs syncResult)
    {
        this.UpdateConsumerKey(syncResult.cdw());

        base.OnPreRender(syncResult);
    }

    protected override void OnComplete(ConnectionArgs syncResult)
    {
        this.CurrentSession().ResetExpiry();

        base.OnComplete(syncResult);
    }

    private void UpdateConsumerKey(ResponseMessage content)
    {
        // Only a Finished connection whose response holds the field copies that field's value.
        // Every other case passes null, so a response arriving before Finished clears the key.
        if ((this.cdg() == ConnectionState.Finished) && (content != null) && (content.ceg() != null) && (content.ceg().__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582803437)) != null))
        {
            this.SetConsumerKey(content.ceg().__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582803437)).__nbc1cd1113cdeb30ac7da2e22());
        }
        else
        {
            this.SetConsumerKey((string) null);
        }
    }
}
