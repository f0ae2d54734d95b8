// Stand-in for UnityEngine.PlayerPrefs: values kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_dicValue = new Dictionary<string, object>();

		public static int GetInt(string strKey, int iDefault) { object o; return s_dicValue.TryGetValue(strKey, out o) && o is int ? (int)o : iDefault; }
		public static void SetInt(string strKey, int iValue) { s_dicValue[strKey] = iValue; }
		public static string GetString(string strKey, string strDefault) { object o; return s_dicValue.TryGetValue(strKey, out o) && o is string ? (string)o : strDefault; }
		public static void SetString(string strKey, string strValue) { s_dicValue[strKey] = strValue; }
		public static bool HasKey(string strKey) { return s_dicValue.ContainsKey(strKey); }
		public static void DeleteAll() { s_dicValue.Clear(); }
	}
}
