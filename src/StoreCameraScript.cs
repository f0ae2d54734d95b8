using UnityEngine;

/// <summary>
/// The store camera: the store and its popups leave the scene through it.
/// </summary>
public class StoreCameraScript : MonoBehaviour
{
	private void StarNextLevel(string strNextScene)
	{
		StartCoroutine( GameSetting.instance.NextLevel(gameObject, strNextScene) );
	}
}
