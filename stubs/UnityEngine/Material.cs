// Stand-in for UnityEngine.Material: a texture and a colour.
namespace UnityEngine
{
	public class Material
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}
}
