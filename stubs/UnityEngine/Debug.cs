// Stand-in for UnityEngine.Debug: lines go to the engine's log.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object obj) { Engine.Write("Debug: " + obj); }
	}
}
