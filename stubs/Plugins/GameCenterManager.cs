// Stand-in for the iOS Game Center plugin's events.
using System.Collections.Generic;

public static class GameCenterManager
{
	public static System.Action<List<GameCenterLeaderboard>> categoriesLoaded;
	public static System.Action<List<GameCenterAchievementMetadata>> achievementMetadataLoaded;
	public static System.Action<List<GameCenterScore>> scoresForPlayerIdLoaded;
}
