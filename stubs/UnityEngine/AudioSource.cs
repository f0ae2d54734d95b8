// Stand-in for UnityEngine.AudioSource: plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}
}
