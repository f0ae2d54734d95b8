// Stand-in for UnityEngine.AudioSource: plays nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
	}
}
