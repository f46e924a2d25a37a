/// <summary>
/// Payment operation whose request name joins fixed strings with the credential, session and
/// request-data names. Its body is the request data's fields followed by an optional definition
/// payload, written in one bound scope after one named key is unbound.
/// </summary>
internal sealed class ComponentTask : PaymentOperationBase
{
    private PayloadWriter definition;

    public ComponentTask(PackageInfo package, UserModel user, PaymentRecord payment, PayloadWriter definition, IConnectionChannel channel) : base(package, user, payment, null, channel)
    {
        this.SetDefinition(definition);
        this.SetIdentifier(StringTable2.Get(-582786427));
    }

    public PayloadWriter Definition()
    {
        return this.definition;
    }

    private void SetDefinition(PayloadWriter value)
    {
        this.definition = value;
    }

    protected override void PrepareRequest()
    {
        // Seven parts: four fixed strings interleaved with three names.
        string[] parts = new string[7];
        parts[0] = StringTable2.Get(-582783845);
        parts[1] = this.GetCredential().GetName();
        parts[2] = StringTable2.Get(-582783891);
        parts[3] = this.GetSession().GetName();
        parts[4] = StringTable2.Get(-582785714);
        parts[5] = this.GetRequestData().GetName();
        parts[6] = StringTable2.Get(-582785770);
        this.SetName(string.Concat(parts));
    }

    /// <summary>
    /// The named key is unbound before the request data writes its fields. A null definition simply
    /// adds nothing.
    /// </summary>
    protected override void WriteCustomData(ICommandSession session)
    {
        using (((IParameterBinder) session).Bind())
        {
            ((IKeyedBinder) session).UnbindNamed(StringTable2.Get(-582811597));
            this.GetRequestData().WriteFields(session);
            if (this.Definition() != null)
            {
                this.Definition().Write(session);
            }
        }
    }
}
