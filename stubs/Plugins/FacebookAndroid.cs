// Stand-in for the Android Facebook plugin: records the post, which completes with its event.
using UnityEngine;

public static class FacebookAndroid
{
	public static void showFeedDialog(string strLink, string strPicture, string strName, string strCaption, string strDescription)
	{
		Engine.Write("FacebookAndroid.showFeedDialog " + strName + ": " + strCaption + " (" + strDescription + ") " + strLink);
		if (FacebookManager.dialogCompletedEvent != null) FacebookManager.dialogCompletedEvent();
	}
}
