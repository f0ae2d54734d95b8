// Stand-in for UnityEngine.AudioSource: plays nothing, remembers the last clip played.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioClip lastPlayed;

		public void Play() { lastPlayed = clip; }
	}
}
