/// <summary>
/// Creates one NetworkMonitor on the first GetProvider call and returns that same instance
/// afterwards.
/// </summary>
internal static class ProviderLocator
{
	private static IUserSignal provider;

	public static IUserSignal GetProvider()
	{
		if (ProviderLocator.provider == null)
		{
			ProviderLocator.provider = ProviderLocator.CreateProvider();
		}
		return ProviderLocator.provider;
	}

	private static IUserSignal CreateProvider()
	{
		return new NetworkMonitor();
	}
}
