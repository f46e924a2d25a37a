/// <summary>
/// Returns a ResourceFetcher for a resource given by name or by path.
/// </summary>
internal interface IResourceLocator
{
	ResourceFetcher FindResource(string name);

	ResourceFetcher LocateResource(string path);
}
