/// <summary>
/// Device checks that only the iOS build makes.
/// </summary>
public class LogManager
{
	private static LogManager s_Instance = null;
	public static LogManager instance {
		get {
			if (s_Instance == null)
				s_Instance = new LogManager();
			return s_Instance;
		}
	}

	/// <summary>
	/// Whether the iOS device is jailbroken; never on this build.
	/// </summary>
	public bool IsJainbreake()
	{
		return false;
	}
}
