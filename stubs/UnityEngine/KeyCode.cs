// Stand-in for UnityEngine.KeyCode: the device's back key is Escape.
namespace UnityEngine
{
	public enum KeyCode { None, Escape }
}
