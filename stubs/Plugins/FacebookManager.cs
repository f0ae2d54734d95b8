// Stand-in for the Facebook plugin's events.
public static class FacebookManager
{
	public static System.Action dialogCompletedEvent;
}
