// Stand-in for UnityEngine.Collider: a box of the layout's size around the object, facing the camera.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = new Vector3(40f, 40f, 1f);
	}
}
