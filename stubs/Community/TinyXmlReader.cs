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
		while (true)
		{
			int iStart = m_strXml.IndexOf('<', m_iPos);
			if (iStart < 0) return false;
			if (string.CompareOrdinal(m_strXml, iStart, "<!--", 0, 4) == 0)
			{
				int iEndComment = m_strXml.IndexOf("-->", iStart);
				if (iEndComment < 0) return false;
				m_iPos = iEndComment + 3;
				continue;
			}
			int iEnd = m_strXml.IndexOf('>', iStart);
			if (iEnd < 0) return false;
			string strTag = m_strXml.Substring(iStart + 1, iEnd - iStart - 1).Trim();
			m_iPos = iEnd + 1;
			if (strTag.StartsWith("?")) continue;
			isOpeningTag = !strTag.StartsWith("/");
			tagName = strTag.TrimStart('/').TrimEnd('/').Split(' ')[0];
			content = string.Empty;
			if (isOpeningTag)
			{
				int iNext = m_strXml.IndexOf('<', m_iPos);
				content = (iNext < 0 ? m_strXml.Substring(m_iPos) : m_strXml.Substring(m_iPos, iNext - m_iPos))
					.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
			}
			return true;
		}
	}

	/// <summary>As Read, but false at the closing tag of that name.</summary>
	public bool Read(string strClosingTag)
	{
		return Read() && !(tagName == strClosingTag && !isOpeningTag);
	}
}
