// Stand-in for the community TinyXmlReader: steps through the tags of a small XML text.
public class TinyXmlReader
{
	private string m_strXml;
	private int m_iPos;

	public string tagName = string.Empty;
	public bool isOpeningTag;
	public string content = string.Empty;

	public TinyXmlReader(string strXml)
	{
		m_strXml = strXml;
	}

	/// <summary>Moves to the next tag; content is the text after an opening tag.</summary>
	public bool Read()
	{
		int iStart = m_strXml.IndexOf('<', m_iPos);
		if (iStart < 0) return false;
		int iEnd = m_strXml.IndexOf('>', iStart);
		if (iEnd < 0) return false;
		string strTag = m_strXml.Substring(iStart + 1, iEnd - iStart - 1);
		m_iPos = iEnd + 1;
		isOpeningTag = !strTag.StartsWith("/");
		tagName = strTag.TrimStart('/');
		content = string.Empty;
		if (isOpeningTag)
		{
			int iNext = m_strXml.IndexOf('<', m_iPos);
			content = iNext < 0 ? m_strXml.Substring(m_iPos) : m_strXml.Substring(m_iPos, iNext - m_iPos);
		}
		return true;
	}

	/// <summary>As Read, but false at the closing tag of that name.</summary>
	public bool Read(string strClosingTag)
	{
		return Read() && !(tagName == strClosingTag && !isOpeningTag);
	}
}
