/// <summary>
/// A rank of the level table: reached at iExp experience, with its bonuses in percent.
/// </summary>
public class Level
{
	public int		iId;
	public int		iExp;
	public string	strLevel;
	public float	fPlusExp;
	public float	fPlusHealth;
}
