// Stand-in for the iOS billing plugin; never reached on Android.
public static class StoreKitBinding
{
	public static void restoreCompletedTransactions() { UnityEngine.Engine.Write("StoreKitBinding.restoreCompletedTransactions"); }
}
