using UnityEngine;

/// <summary>
/// An objective of a set and difficulty group; Success is kept in PlayerPrefs.
/// </summary>
public class ObjectiveData
{
	public int		iKind;
	public int		iValue1;
	public int		iValue2;
	public string	AddressStr;
	public int		iGp;
	public int		iExp;
	public string	strKey;

	public bool Success {
		get { return PlayerPrefs.GetInt(strKey, 0) == 1; }
		set { PlayerPrefs.SetInt(strKey, value ? 1 : 0); }
	}
}
