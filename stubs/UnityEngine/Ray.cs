// Stand-in for UnityEngine.Ray: from a screen point straight into the scene.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
	}
}
