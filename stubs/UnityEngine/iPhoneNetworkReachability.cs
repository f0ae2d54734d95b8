// Stand-in for UnityEngine.iPhoneNetworkReachability.
namespace UnityEngine
{
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaWiFiNetwork }
}
