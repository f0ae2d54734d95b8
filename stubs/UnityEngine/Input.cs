// Stand-in for UnityEngine.Input: a touch or a key put in by the host or a test lasts one frame.
namespace UnityEngine
{
	public static class Input
	{
		internal static Touch[] s_arrTouch = new Touch[0];
		internal static KeyCode s_eKey = KeyCode.None;

		public static int touchCount { get { return s_arrTouch.Length; } }
		public static Touch GetTouch(int i) { return s_arrTouch[i]; }
		public static bool GetKeyDown(KeyCode eKey) { return eKey != KeyCode.None && s_eKey == eKey; }
	}
}
