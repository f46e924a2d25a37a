/// <summary>
/// Content factory whose CreateNode returns a new PaymentCreationStep for the given platform and
/// entities on every call, with nothing cached between calls.
/// </summary>
internal sealed class StandardContentFactory : SerializableEntity
{
	public StandardContentFactory(IValueBag values, ProviderDescriptor descriptor) : base(values, descriptor)
	{
	}

	internal override IPlayerNotifier CreateNode(WelmeVanPlatform platform, EntityCollection entities)
	{
		return new PaymentCreationStep(platform, entities);
	}
}
