/// <summary>
/// What the achievements remember between screens.
/// </summary>
public class DataAchievement
{
	/// <summary>
	/// Records every gun-collect count the guns bought now reach, so that its notice does not show.
	/// </summary>
	public void SetCurrentGunCollect()
	{
		int iTotal = 0;
		for (int i = 0; i < GameSetting.MAX_SET; i++)
			iTotal += GameManager.instance.GetGunPurchaseCount(i);

		SCOUNT[] arrCount = GameManager.instance.GetAchieveData(ACHIEVEMENT_TYPE.ACHIEVEMENT_GUNCOLLECT);
		for (int i = 0; i < arrCount.Length; i++)
		{
			if (arrCount[i].iCount <= iTotal)
				arrCount[i].Clear();
		}
	}
}
