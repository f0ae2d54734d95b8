using UnityEngine;

/// <summary>
/// The first scene's script: readies billing, the purchase listener and the leaderboards, then
/// opens the menu.
/// </summary>
public class LoadingScript : MonoBehaviour
{
	void Start()
	{
		IABAndroidManager.billingSupportedEvent += BillingSupported;
		IABAndroidManager.purchaseSucceededEvent += GameManager.instance.PurchaseSucceededEvent;
		TstoreManager.purchaseSucceededEvent += GameManager.instance.PurchaseSucceededEvent;
		IABAndroid.init(string.Empty);

		LeaderBoardManager.instance.Init();
		LeaderBoardManager.instance.AchievementCreate();

		Application.LoadLevel(GameSetting.S_SELECT);
	}

	void BillingSupported(bool bSupported)
	{
		GameSetting.instance.CAN_ITEM = bSupported;
	}
}
