// Stand-in for a Game Center leaderboard.
public class GameCenterLeaderboard
{
}
