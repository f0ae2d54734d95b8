using UnityEngine;

/// <summary>
/// Opens a popup of a category in front of the camera and hands it its control.
/// </summary>
public class PopUpManager : MonoBehaviour
{
	/// <summary>
	/// One prefab a POPUP_CATEGORY, in the enum's order.
	/// </summary>
	public GameObject[] m_arrPrefab;

	public void CreatePopUp(POPUP_CATEGORY eCategory, GameObject objControl, string strText)
	{
		GameObject objPopUp = (GameObject)Instantiate(m_arrPrefab[(int)eCategory]);
		objPopUp.transform.parent = Camera.main.transform;
		objPopUp.transform.localPosition = new Vector3(0, 0, 10);
		objPopUp.SendMessage("SetControl", objControl);
	}
}
