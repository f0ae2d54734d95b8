// Stand-in for UnityEngine.Texture2D: a loaded image, known by its name.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
