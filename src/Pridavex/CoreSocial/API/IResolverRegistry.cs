/// <summary>
/// Looks up all name providers, or the one for the given credentials.
/// </summary>
internal interface IResolverRegistry
{
    INameProvider[] Lookup();

    INameProvider Lookup(Credentials credentials);
}
