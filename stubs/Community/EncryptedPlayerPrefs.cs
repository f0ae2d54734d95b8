// Stand-in for the community EncryptedPlayerPrefs: kept through PlayerPrefs.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static int GetInt(string strKey, int iDefault) { return PlayerPrefs.GetInt(strKey, iDefault); }
	public static void SetInt(string strKey, int iValue) { PlayerPrefs.SetInt(strKey, iValue); }
}
