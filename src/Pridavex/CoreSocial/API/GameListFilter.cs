/// <summary>
/// Filters for game lists: all, the user's games, or device-based selections.
/// </summary>
internal enum GameListFilter
{
	All,
	UserGames,
	FriendsWithTheSameDevice,
	FeaturedForMyDevice,
	PopularForMyDevice,
	NewForMyDevice
}
