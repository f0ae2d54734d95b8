/// <summary>
/// What the last game round left behind for the screens after it.
/// </summary>
public class GameResultData
{
	public int iCountZombieKill;
}
