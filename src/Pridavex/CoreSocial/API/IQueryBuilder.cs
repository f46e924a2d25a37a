/// <summary>
/// Builds composite keys, either plainly or for a leaderboard, with optional order and options.
/// </summary>
internal interface IQueryBuilder
{
    CompositeKey Build2();

    CompositeKey Build3();

    CompositeKey Build();

    CompositeKey BuildFor(LeaderboardId leaderboard);

    CompositeKey BuildFor(LeaderboardId leaderboard, QueryOrder order, QueryOptions options);
}
