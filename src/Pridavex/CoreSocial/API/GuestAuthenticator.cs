/// <summary>
/// Authenticator with a fixed name whose Serialize writes nothing.
/// </summary>
internal sealed class GuestAuthenticator : AuthenticatorBase
{
    public GuestAuthenticator() : base(StringTable2.art(-582811287))
    {
    }

    internal override void Serialize(ICommandSession session)
    {
    }
}
