using UnityEngine;

/// <summary>
/// The menu's first visit: the page strip glides from the last page to the first, then hands
/// back to SelectManagerScript through LateSetPopUp.
/// </summary>
public class SelectStartScript : MonoBehaviour
{
	private const float GLIDE_TIME = 1.5f;
	private float m_fRightX = float.MaxValue;
	private float m_fFirstX;
	private float m_fSpeed;

	void SetRightX(float fRightX)
	{
		m_fRightX = fRightX;
	}

	/// <summary>
	/// May come twice (the enabling and a message); each starts the glide over.
	/// </summary>
	void OnEnable()
	{
		Vector3 vStart = SelectManagerScript.LAST_POSITION;
		vStart.x = Mathf.Min(vStart.x, m_fRightX);
		m_fFirstX = SelectManagerScript.LAST_POSITION.x - GameSetting.SCREEN_WIDTH * 6;
		m_fSpeed = (vStart.x - m_fFirstX) / GLIDE_TIME;
		transform.position = vStart;
	}

	void Update()
	{
		Vector3 vPos = transform.position;
		vPos.x -= m_fSpeed * Time.deltaTime;
		if (vPos.x <= m_fFirstX)
		{
			vPos.x = m_fFirstX;
			transform.position = vPos;
			enabled = false;
			SendMessage("LateSetPopUp");
			return;
		}
		transform.position = vPos;
	}
}
