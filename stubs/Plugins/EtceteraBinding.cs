// Stand-in for the iOS dialogs plugin; never reached on Android.
public static class EtceteraBinding
{
	public static void showAlertWithTitleMessageAndButtons(string strTitle, string strMessage, string strButton1, string strButton2) { UnityEngine.Engine.Write("EtceteraBinding.showAlertWithTitleMessageAndButtons " + strTitle); }
}
