// Stand-in for UnityEngine.Time: frames of 1/60 s.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return timeScale / 60f; } }
	}
}
