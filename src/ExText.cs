using UnityEngine;

/// <summary>
/// A text that shows in its default colour; m_strKey is the string key the layout gives it.
/// </summary>
public class ExText : MonoBehaviour
{
	public string m_strKey = string.Empty;
	public string text = string.Empty;
	public Color _defaultColor = Color.white;

	void Awake()
	{
		if (m_strKey.Length > 0 && text.Length == 0)
			SetLanguageText();
	}

	public void SetText(string strText)
	{
		text = strText;
		if (renderer != null)
			renderer.material.color = _defaultColor;
	}

	public void SetLanguageText()
	{
		SetText(Language.Get(m_strKey));
	}
}
