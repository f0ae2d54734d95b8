// Stand-in for UnityEngine.Random: RandomRange, int (upper bound excluded) and float.
namespace UnityEngine
{
	public static class Random
	{
		private static readonly System.Random s_Random = new System.Random();

		public static int RandomRange(int iMin, int iMax) { return iMax <= iMin ? iMin : s_Random.Next(iMin, iMax); }
		public static float RandomRange(float fMin, float fMax) { return fMin + (float)s_Random.NextDouble() * (fMax - fMin); }
	}
}
