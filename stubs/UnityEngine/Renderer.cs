// Stand-in for UnityEngine.Renderer: whether the object is drawn, and its material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component CloneFor(GameObject obj)
		{
			Renderer copy = (Renderer)base.CloneFor(obj);
			copy.material = new Material();
			copy.material.mainTexture = material.mainTexture;
			copy.material.color = material.color;
			return copy;
		}
	}
}
