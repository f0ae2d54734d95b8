// Stand-in for UnityEngine.Camera: orthographic, one world unit a pixel, centred on the camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The active camera tagged MainCamera, else the first active camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject obj in Engine.Objects())
				{
					Camera cam = obj.GetComponent<Camera>();
					if (cam == null || !obj.activeInHierarchy) continue;
					if (obj.CompareTag("MainCamera")) return cam;
					if (first == null) first = cam;
				}
				return first;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 vScreen)
		{
			Vector3 vPos = transform.position;
			return new Vector3(vPos.x - Screen.width / 2f + vScreen.x, vPos.y - Screen.height / 2f + vScreen.y, vScreen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 vWorld)
		{
			Vector3 vPos = transform.position;
			return new Vector3(vWorld.x - vPos.x + Screen.width / 2f, vWorld.y - vPos.y + Screen.height / 2f, vWorld.z - vPos.z);
		}

		public Ray ScreenPointToRay(Vector3 vScreen)
		{
			Ray ray = new Ray();
			ray.origin = ScreenToWorldPoint(vScreen);
			ray.origin.z = transform.position.z;
			return ray;
		}
	}
}
