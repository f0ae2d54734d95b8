// Stand-in for Game Center achievement metadata.
public class GameCenterAchievementMetadata
{
}
