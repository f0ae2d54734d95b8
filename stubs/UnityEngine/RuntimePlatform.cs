// Stand-in for UnityEngine.RuntimePlatform.
namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }
}
