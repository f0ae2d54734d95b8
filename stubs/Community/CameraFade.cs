// Stand-in for the community CameraFade: an overlay colour that moves to a target over a time.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	private Color m_colorOverlay = new Color(0f, 0f, 0f, 0f);
	private Color m_colorFrom, m_colorTo;
	private float m_fDuration, m_fTime;
	private bool m_bFading;

	public void SetScreenOverlayColor(Color color)
	{
		m_colorOverlay = color;
		m_bFading = false;
	}

	public void StartFade(Color color, float fSeconds)
	{
		m_colorFrom = m_colorOverlay;
		m_colorTo = color;
		m_fDuration = fSeconds;
		m_fTime = 0f;
		m_bFading = true;
	}

	void Update()
	{
		if (!m_bFading) return;
		m_fTime += Time.deltaTime;
		m_colorOverlay = Color.Lerp(m_colorFrom, m_colorTo, m_fDuration <= 0f ? 1f : m_fTime / m_fDuration);
		if (m_fTime >= m_fDuration) m_bFading = false;
	}
}
