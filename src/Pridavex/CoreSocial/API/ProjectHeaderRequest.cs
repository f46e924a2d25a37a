/// <summary>
/// Payment operation whose request name joins fixed strings with the credential, session and
/// request-data names. It sends no custom fields: its body step resets the session and then begins
/// a transaction.
/// </summary>
internal sealed class ProjectHeaderRequest : PaymentOperationBase
{
    public ProjectHeaderRequest(PackageInfo package, UserModel user, PaymentRecord payment, IConnectionChannel channel) : base(package, user, payment, null, channel)
    {
        this.SetIdentifier(StringTable2.Get(-582786823));
    }

    protected override void PrepareRequest()
    {
        // Six parts, the same as ComponentTask's name without its closing fixed string.
        string[] parts = new string[6];
        parts[0] = StringTable2.Get(-582783845);
        parts[1] = this.GetCredential().GetName();
        parts[2] = StringTable2.Get(-582783891);
        parts[3] = this.GetSession().GetName();
        parts[4] = StringTable2.Get(-582785714);
        parts[5] = this.GetRequestData().GetName();
        this.SetName(string.Concat(parts));
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        session.Reset();
        session.BeginTransaction();
    }
}
