// Stand-in for the Android banner plugin's banner kinds.
public enum AdMobAndroidAd { BOTTOM }
