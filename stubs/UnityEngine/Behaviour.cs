// Stand-in for UnityEngine.Behaviour: setting enabled calls OnEnable or OnDisable, as Unity does.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_bAwake && gameObject.m_bInScene && gameObject.activeInHierarchy)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}
}
