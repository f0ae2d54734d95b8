using UnityEngine;

/// <summary>
/// The game round's manager; the round itself (scene Game1) is not part of this code, only the
/// result it leaves behind.
/// </summary>
public class ZombieManagerScript : MonoBehaviour
{
	public static GameResultData ResultGameData = new GameResultData();
}
