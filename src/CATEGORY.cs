/// <summary>
/// The builds of the game, in the order of GameSetting.SetCategory's arrays.
/// </summary>
public enum CATEGORY
{
	IPHONE_ENTER,
	IPHONE_RELOADED,
	IPHONE_PREMIUM,
	ANDROID,
	ANDROID_ENTER,
	ANDROID_RELOADED,
	ANDROID_PREMIUM,
	ANDROID_TSTORE,
	ANDROID_AMAZON
}
