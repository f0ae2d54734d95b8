// Stand-in for the Android dialogs plugin: records what it is asked; an alert stays showing until
// one of its buttons is pressed (PressAlertButton, by the host or a test).
using UnityEngine;

public static class EtceteraAndroid
{
	private static string[] s_arrAlertButton;

	public static void showProgressDialog(string strTitle, string strMessage) { Engine.Write("EtceteraAndroid.showProgressDialog " + strMessage); }
	public static void hideProgressDialog() { Engine.Write("EtceteraAndroid.hideProgressDialog"); }
	public static void resetAskForReview() { Engine.Write("EtceteraAndroid.resetAskForReview"); }
	public static void askForReviewNow(string strTitle, string strMessage, string strPackage) { Engine.Write("EtceteraAndroid.askForReviewNow " + strPackage); }
	public static void showWebView(string strTitle, string strUrl) { Engine.Write("EtceteraAndroid.showWebView " + strUrl); }
	public static void showEmailComposer(string strTo, string strSubject, string strBody, bool bHtml) { Engine.Write("EtceteraAndroid.showEmailComposer " + strTo + " " + strSubject); }

	public static void showAlert(string strTitle, string strMessage, string strPositive, string strNegative)
	{
		Engine.Write("EtceteraAndroid.showAlert " + strTitle + ": " + strMessage + " [" + strPositive + "] [" + strNegative + "]");
		s_arrAlertButton = new string[] { strPositive, strNegative };
	}

	/// <summary>Presses a button of the alert showing; false when no alert shows that button.</summary>
	public static bool PressAlertButton(string strButton)
	{
		if (s_arrAlertButton == null || System.Array.IndexOf(s_arrAlertButton, strButton) < 0) return false;
		s_arrAlertButton = null;
		if (EtceteraAndroidManager.alertButtonClickedEvent != null) EtceteraAndroidManager.alertButtonClickedEvent(strButton);
		return true;
	}
}
