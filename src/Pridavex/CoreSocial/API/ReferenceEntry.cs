/// <summary>
/// Request that sends a title, category and note for one provider, nested under a user scope that
/// holds the session name. The provider is resolved from the parent credentials. Null or empty
/// values are bound by key alone through the one-argument BindNamed. The device passed in becomes
/// the endpoint, and its name is written alongside.
/// </summary>
internal sealed class ReferenceEntry : ResponseReaderBase
{
    private Credentials parent;
    private string title;
    private string category;
    private string note;

    public ReferenceEntry(PackageInfo package, DeviceInfo device, UserModel user, Credentials parent, string title, string category, string note, IConnectionChannel channel) : base(package, user, channel)
    {
        this.SetIdentifier(StringTable2.Get(-582786427));
        this.SetParent(parent);
        this.SetTitle(title);
        this.SetCategory(category);
        this.SetNote(note);
        this.SetEndpoint(device);
    }

    public Credentials Parent()
    {
        return this.parent;
    }

    private void SetParent(Credentials value)
    {
        this.parent = value;
    }

    public string Title()
    {
        return this.title;
    }

    private void SetTitle(string value)
    {
        this.title = value;
    }

    public string Category()
    {
        return this.category;
    }

    private void SetCategory(string value)
    {
        this.category = value;
    }

    public string Note()
    {
        return this.note;
    }

    private void SetNote(string value)
    {
        this.note = value;
    }

    /// <summary>
    /// Three nested scopes: an outer unnamed one, a user-key scope, and a provider scope named by
    /// the client from Parent(). The endpoint name is bound through the session rather than through
    /// userScope.
    /// </summary>
    protected override void WriteCustomData(ICommandSession session)
    {
        using (IKeyedBinder outer = ((IParameterBinder) session).Bind())
        {
            using (IKeyedBinder userScope = ((IParameterBinder) outer).Bind(StringTable2.Get(-582795436)))
            {
                userScope.BindNamed(StringTable2.Get(-582797173), this.GetSession().GetName());
                ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582810358), this.GetEndpoint().GetName());
                // The provider name is looked up at write time, so the executor and its client
                // must be available then.
                using (IKeyedBinder providerScope = ((IParameterBinder) userScope).Bind(this.GetExecutor().GetClient().GetProviderName(this.Parent())))
                {
                    // The same rule holds for all three fields: null and empty take the key-only
                    // form, so both are written the same way.
                    if (string.IsNullOrEmpty(this.Title()))
                    {
                        providerScope.BindNamed(StringTable2.Get(-582803437));
                    }
                    else
                    {
                        providerScope.BindNamed(StringTable2.Get(-582803437), this.Title());
                    }
                    if (string.IsNullOrEmpty(this.Category()))
                    {
                        providerScope.BindNamed(StringTable2.Get(-582788803));
                    }
                    else
                    {
                        providerScope.BindNamed(StringTable2.Get(-582788803), this.Category());
                    }
                    if (string.IsNullOrEmpty(this.Note()))
                    {
                        providerScope.BindNamed(StringTable2.Get(-582778991));
                    }
                    else
                    {
                        providerScope.BindNamed(StringTable2.Get(-582778991), this.Note());
                    }
                }
            }
        }
    }
}
