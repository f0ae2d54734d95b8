// Stand-in for the Android Twitter plugin's events.
public static class TwitterAndroidManager
{
	public static System.Action<object> requestSucceededEvent;
}
