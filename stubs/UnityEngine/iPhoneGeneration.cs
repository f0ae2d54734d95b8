// Stand-in for UnityEngine.iPhoneGeneration.
namespace UnityEngine
{
	public enum iPhoneGeneration { Unknown, iPad1Gen, iPad2Gen, iPad3Gen }
}
