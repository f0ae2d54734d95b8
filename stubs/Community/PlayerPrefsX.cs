// Stand-in for the community PlayerPrefsX: int arrays kept in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string strKey, int[] arrValue)
	{
		PlayerPrefs.SetString(strKey, string.Join(",", arrValue));
	}

	public static int[] GetIntArray(string strKey)
	{
		string strValue = PlayerPrefs.GetString(strKey, string.Empty);
		if (strValue.Length == 0) return new int[0];
		return System.Array.ConvertAll(strValue.Split(','), int.Parse);
	}

	public static int[] GetIntArray(string strKey, int iDefault, int iSize)
	{
		if (PlayerPrefs.HasKey(strKey)) return GetIntArray(strKey);
		int[] arrValue = new int[iSize];
		for (int i = 0; i < iSize; i++) arrValue[i] = iDefault;
		return arrValue;
	}
}
