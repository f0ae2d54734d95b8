using UnityEngine;

/// <summary>
/// The daily quest: today's kills against each step; OK hands back to the control.
/// </summary>
public class PopUpDailyQuestScript : MonoBehaviour
{
	/// <summary>
	/// The steps of the day, as the result screens count them.
	/// </summary>
	private int[] m_arrStep = {300, 600, 1000};
	private GameObject m_objControl;

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	void Start()
	{
		GameManager.instance.DailyQuestDayCheck();
		int iKill = GameManager.instance.TodayTotalKill;

		for (int i = 0; i < m_arrStep.Length; i++)
		{
			int iShow = iKill < m_arrStep[i] ? iKill : m_arrStep[i];
			string strDone = iKill >= m_arrStep[i] ? " " + Language.Get("dailyquest_clear") : string.Empty;
			ExText txtQuest = transform.FindChild("Text_Quest" + (i + 1).ToString()).GetComponent<ExText>();
			txtQuest.SetText(Language.Get("dailyquest_kill") + " " + iShow.ToString() + " / " + m_arrStep[i].ToString() + strDone);
		}
	}

	void Update()
	{
		if (PopUpScript.PressedOk())
		{
			m_objControl.SendMessage("SetPopUp");
			Destroy(gameObject);
		}
	}
}
