/// <summary>
/// Where items come from: local, coin packs, or downloadable content.
/// </summary>
internal enum ItemSource
{
	Local,
	CoinPacks,
	DownloadableContent,
	DownloadableContentForAllGameVersions
}
