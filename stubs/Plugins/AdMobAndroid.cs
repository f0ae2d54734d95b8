// Stand-in for the Android banner plugin: records what it is asked.
using UnityEngine;

public static class AdMobAndroid
{
	public static float getScreenDensity() { return Screen.width / 534f; }
	public static void createBanner(AdMobAndroidAd eAd, float fX, float fY) { Engine.Write("AdMobAndroid.createBanner " + fX + "," + fY); }
	public static void destroyBanner() { Engine.Write("AdMobAndroid.destroyBanner"); }
}
