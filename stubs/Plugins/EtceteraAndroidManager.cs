// Stand-in for the Android dialogs plugin's events.
public static class EtceteraAndroidManager
{
	public static System.Action<string> alertButtonClickedEvent;
}
