// Stand-in for UnityEngine.Quaternion: kept as a value, nothing rotates in this stand-in.
namespace UnityEngine
{
	public struct Quaternion
	{
		public float w;

		public static Quaternion identity { get { Quaternion q = new Quaternion(); q.w = 1f; return q; } }
	}
}
