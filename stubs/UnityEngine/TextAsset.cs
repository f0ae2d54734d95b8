// Stand-in for UnityEngine.TextAsset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}
}
