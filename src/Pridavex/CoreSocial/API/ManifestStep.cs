internal abstract class ManifestStep : RequestBase
{
    private PackageInfo _info;

    public ManifestStep(PackageInfo info, UserModel user, IConnectionChannel channel)
        : base(user, channel)
    {
        SetInfo(info);
    }

    public PackageInfo Info()
    {
        return _info;
    }

    private void SetInfo(PackageInfo info)
    {
        _info = info;
    }

    protected override void WriteCustomData(ICommandSession session)
    {
        session.Reset();
        session.BeginTransaction();
    }

    protected override void PrepareRequest()
    {
        SetName(Info() != null && Info().HasName() ? StringTable2.Get(-582783845) + Info().Identifier() + StringTable2.Get(-582783891) + GetSession().Identifier() : StringTable2.Get(-582786049) + GetSession().Identifier());
    }
}
