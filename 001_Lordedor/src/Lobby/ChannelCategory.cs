/// <summary>
/// What a lobby channel list holds. The first values are ChannelUI's tab indices (the tab index
/// and the category must match): tab 0 lists the Baccarat channels, tab 1 the recommended games.
/// kTableGame and kRecommendedGames are the kinds of channel item that ChannelItem.Initialize
/// fills: a table game channel, or a recommended game banner.
/// </summary>
public enum ChannelCategory
{
	kBaccarat = 0,
	RecommendGame = 1,
	kTableGame,
	kRecommendedGames,
}
