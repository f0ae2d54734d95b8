// Stand-in for the iOS Game Center plugin; never reached on Android.
public static class GameCenterBinding
{
	public static void retrieveAchievementMetadata() { UnityEngine.Engine.Write("GameCenterBinding.retrieveAchievementMetadata"); }
	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope eScope) { UnityEngine.Engine.Write("GameCenterBinding.showLeaderboardWithTimeScope"); }
}
