// Stand-in for UnityEngine.Screen: an Android screen of 534 by 320.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 534; } }
		public static int height { get { return 320; } }
	}
}
