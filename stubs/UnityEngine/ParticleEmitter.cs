// Stand-in for UnityEngine.ParticleEmitter: only whether it emits.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
	}
}
