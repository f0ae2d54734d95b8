// Stand-in for the Android billing plugin's events.
public static class IABAndroidManager
{
	public static System.Action<bool> billingSupportedEvent;
	public static System.Action<string> purchaseSucceededEvent;
	public static System.Action<string> purchaseCancelledEvent;
	public static System.Action<string> purchaseFailedEvent;
}
