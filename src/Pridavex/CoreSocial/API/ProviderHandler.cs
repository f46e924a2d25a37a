/// <summary>
/// Handler built by reflection for a catalog provider; it reads two optional string values from the
/// request bag and produces no response.
/// </summary>
internal sealed class ProviderHandler : SerializableEntity
{
    private string primaryValue;
    private string secondaryValue;
    
    public ProviderHandler(IValueBag values, ProviderDescriptor descriptor) : base(values, descriptor)
    {
    }
    
    public string GetPrimaryValue()
    {
        return this.primaryValue;
    }

    private void SetPrimaryValue(string value)
    {
        this.primaryValue = value;
    }    
    
    public string GetSecondaryValue()
    {
        return this.secondaryValue;
    }

    private void SetSecondaryValue(string value)
    {
        this.secondaryValue = value;
    }
    
    /// <summary>
    /// Called with the request bag; fills the two values from fixed keys, each looked up with a
    /// null second argument.
    /// </summary>
    internal override void ReadExtras(IValueBag values)
    {
        this.SetPrimaryValue(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582787985), null).__nbc1cd1113cdeb30ac7da2e22());
        this.SetSecondaryValue(values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582788029), null).__nbc1cd1113cdeb30ac7da2e22());
    }
    
    internal override IPlayerNotifier CreateResponse(WelmeVanPlatform platform, EntityCollection entities)
    {
        // This handler always returns null here.
        return null;
    }
}
