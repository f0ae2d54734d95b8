// Stand-in for the Android Twitter plugin: records the post, which completes with its event.
using UnityEngine;

public static class TwitterAndroid
{
	public static void postUpdate(string strStatus)
	{
		Engine.Write("TwitterAndroid.postUpdate " + strStatus);
		if (TwitterAndroidManager.requestSucceededEvent != null) TwitterAndroidManager.requestSucceededEvent(strStatus);
	}
}
