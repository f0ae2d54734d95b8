// Stand-in for UnityEngine.Mathf: the functions the game calls.
namespace UnityEngine
{
	public static class Mathf
	{
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static int Abs(int i) { return System.Math.Abs(i); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Clamp01(float f) { return f < 0f ? 0f : (f > 1f ? 1f : f); }
	}
}
