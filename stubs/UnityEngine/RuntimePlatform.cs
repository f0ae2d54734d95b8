// Stand-in for UnityEngine.RuntimePlatform.
namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
}
