// Stand-in for UnityEngine.Application: Android; a load replaces the scene at the end of the frame.
namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void LoadLevel(string strScene) { Engine.RequestLoad(strScene); }

		public static AsyncOperation LoadLevelAsync(string strScene) { return Engine.RequestLoad(strScene); }

		public static void Quit() { Engine.Write("Application.Quit"); Engine.s_bQuit = true; }
	}
}
