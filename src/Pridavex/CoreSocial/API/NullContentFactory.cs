/// <summary>
/// Content factory built from a value bag and a descriptor whose CreateNode returns null, so it
/// yields no node for any platform or entity set.
/// </summary>
internal sealed class NullContentFactory : SerializableEntity
{
	public NullContentFactory(IValueBag values, ProviderDescriptor descriptor) : base(values, descriptor)
	{
	}

	internal override IPlayerNotifier CreateNode(WelmeVanPlatform platform, EntityCollection entities)
	{
		return null;
	}
}
