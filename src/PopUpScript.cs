using UnityEngine;

/// <summary>
/// The message box: a text and an OK button that hides it and hands back to its control.
/// </summary>
public class PopUpScript : MonoBehaviour
{
	public enum eMessagePopUp
	{
		UnLock,
		Stage,
		LimitHellgate,
		MissionClearHellgate
	}

	/// <summary>
	/// The string key of each kind, shown when no text is given.
	/// </summary>
	private string[] m_arrMessageKey = {"popup_unlock", "popup_stage", "popup_limithellgate", "popup_missionclearhellgate"};
	private GameObject m_objControl;

	public void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	/// <summary>
	/// Shows or hides the box, and turns its input on or off with it.
	/// </summary>
	public void SetEnable(bool bOn)
	{
		GameManager.instance.SetView(gameObject, bOn);
		enabled = bOn;
	}

	public void SetMessage(eMessagePopUp eKind, string strText)
	{
		if (string.Empty == strText)
			strText = Language.Get(m_arrMessageKey[(int)eKind]);

		transform.FindChild("Text_Message").GetComponent<ExText>().SetText(strText);
	}

	/// <summary>
	/// Whether this frame's touch let go on an OK button (UI_popup_ok), or the back key was pressed.
	/// </summary>
	public static bool PressedOk()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			return true;

		if (0 < iPhoneToMouse.touchCount && iPhoneToMouse.GetTouch(0).phase == TouchPhase.Ended)
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(iPhoneToMouse.GetTouch(0).position);
			if (Physics.Raycast(ray, out hit) && "UI_popup_ok" == hit.collider.gameObject.name)
				return true;
		}
		return false;
	}

	void Update()
	{
		if (PressedOk())
		{
			SetEnable(false);
			m_objControl.SendMessage("SetPopUp");
		}
	}
}
