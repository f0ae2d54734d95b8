// Stand-in for the iOS social plugin's events; never raised on Android.
public static class SocialNetworkingManager
{
	public static System.Action facebookDialogCompleted;
	public static System.Action twitterPost;
}
