// Stand-in for UnityEngine.Physics: the ray hits the nearest (smallest z) active, enabled collider
// whose box holds its x and y.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float fNear = float.MaxValue;
			foreach (GameObject obj in Engine.Objects())
			{
				Collider col = obj.GetComponent<Collider>();
				if (col == null || !col.enabled || !obj.activeInHierarchy) continue;
				Vector3 vPos = obj.transform.position;
				if (Mathf.Abs(ray.origin.x - vPos.x) > col.size.x / 2f || Mathf.Abs(ray.origin.y - vPos.y) > col.size.y / 2f) continue;
				if (vPos.z < fNear)
				{
					fNear = vPos.z;
					hit.collider = col;
				}
			}
			return hit.collider != null;
		}
	}
}
