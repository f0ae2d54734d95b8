using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's strings, read from Resources/Strings/English: one tag a key.
/// </summary>
public static class Language
{
	private static Dictionary<string, string> s_dicString = null;

	/// <summary>
	/// The string of strKey; an unknown key gives the key itself.
	/// </summary>
	public static string Get(string strKey)
	{
		if (s_dicString == null)
		{
			s_dicString = new Dictionary<string, string>();
			TextAsset txtAsset = (TextAsset)Resources.Load("Strings/English");
			TinyXmlReader xmlReader = new TinyXmlReader(txtAsset.text);
			while (xmlReader.Read())
			{
				if (xmlReader.isOpeningTag && xmlReader.tagName != "Strings")
					s_dicString[xmlReader.tagName] = xmlReader.content;
			}
		}

		string strText;
		if (s_dicString.TryGetValue(strKey, out strText))
			return strText;

		return strKey;
	}
}
