// Stand-in for a Game Center score.
public class GameCenterScore
{
	public string category;
	public int rank;
}
