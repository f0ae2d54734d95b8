// Stand-in for UnityEngine.iPhoneSettings: not an iPad, the network reachable.
namespace UnityEngine
{
	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
		public static iPhoneNetworkReachability internetReachability { get { return iPhoneNetworkReachability.ReachableViaWiFiNetwork; } }
	}
}
