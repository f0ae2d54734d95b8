/// <summary>
/// The popups PopUpManager opens; the value indexes its prefabs.
/// </summary>
public enum POPUP_CATEGORY
{
	POPUP_GACHA,
	POPUP_EVENTBUDDA,
	POPUP_DAILYQUEST,
	POPUP_DAILYQUESTRESULT
}
