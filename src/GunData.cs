using UnityEngine;

/// <summary>
/// A gun of the gun file: its set, the difficulty group that unlocks it, its kills and levels.
/// </summary>
public class GunData
{
	public string	strName;
	public int		iCategory;
	public int		iDifficulty;
	public bool		bDefault;
	/// <summary>
	/// Kills that reach each level: entry 0 is level 1.
	/// </summary>
	public int[]	arrLevelKill;
	public float	fBaseDamage;
	public float	fDamageUp;
	public float	fRate;
	public int		iBullet;
	public float	fDuration;
	public int		TotalKill;

	public bool Purchase {
		get { return PlayerPrefs.GetInt("GunPurchase" + strName, bDefault ? 1 : 0) == 1; }
		set { PlayerPrefs.SetInt("GunPurchase" + strName, value ? 1 : 0); }
	}

	public void LoadKill()
	{
		TotalKill = PlayerPrefs.GetInt("GunKill" + strName, 0);
	}

	public void SaveTotalKill()
	{
		PlayerPrefs.SetInt("GunKill" + strName, TotalKill);
	}

	public int GetLevel(int iKill)
	{
		int iLevel = 1;
		for (int i = 1; i < arrLevelKill.Length; i++)
		{
			if (arrLevelKill[i] <= iKill)
				iLevel = i + 1;
		}
		return iLevel;
	}

	public int Level {
		get { return GetLevel(TotalKill); }
	}

	public int iMaxLevel {
		get { return arrLevelKill.Length; }
	}

	/// <summary>
	/// 0-1 of the way to the next level; 1 at the top level.
	/// </summary>
	public float ExpRate {
		get {
			if (Level >= iMaxLevel)
				return 1f;
			int iFrom = arrLevelKill[Level - 1];
			return (float)(TotalKill - iFrom) / (arrLevelKill[Level] - iFrom);
		}
	}

	public float fDamage {
		get { return fBaseDamage + fDamageUp * (Level - 1); }
	}

	public float ShootingSpeed()
	{
		return fRate;
	}
}
