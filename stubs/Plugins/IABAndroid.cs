// Stand-in for the Android billing plugin. Billing is supported and answers unpaid: a purchase is
// reported cancelled. Only a test's own call to AnswerPaid makes it report purchases as bought.
using UnityEngine;

public static class IABAndroid
{
	private static bool s_bPaid;

	/// <summary>For a test's own use only: whether purchases are reported as paid.</summary>
	public static void AnswerPaid(bool bPaid) { s_bPaid = bPaid; }

	public static void init(string strPublicKey)
	{
		Engine.Write("IABAndroid.init");
		if (IABAndroidManager.billingSupportedEvent != null) IABAndroidManager.billingSupportedEvent(true);
	}

	public static void purchaseProduct(string strProductId)
	{
		Engine.Write("IABAndroid.purchaseProduct " + strProductId + (s_bPaid ? " (paid)" : " (unpaid)"));
		if (s_bPaid)
		{
			if (IABAndroidManager.purchaseSucceededEvent != null) IABAndroidManager.purchaseSucceededEvent(strProductId);
		}
		else if (IABAndroidManager.purchaseCancelledEvent != null) IABAndroidManager.purchaseCancelledEvent(strProductId);
	}
}
