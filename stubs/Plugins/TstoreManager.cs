// Stand-in for the T store billing plugin's event; this build never raises it.
public static class TstoreManager
{
	public static System.Action<string> purchaseSucceededEvent;
}
