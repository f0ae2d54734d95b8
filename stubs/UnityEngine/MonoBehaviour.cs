// Stand-in for UnityEngine.MonoBehaviour: scripts and their coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		private static int s_iCreated;
		/// <summary>Creation order: a layout's scripts wake and start in the order it lists them.</summary>
		internal int m_iOrder = ++s_iCreated;
		internal bool m_bAwake;
		internal bool m_bStarted;

		public object StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		internal override Component CloneFor(GameObject obj)
		{
			// As Unity serializes them, only public fields are copied; the rest start anew.
			MonoBehaviour mb = (MonoBehaviour)System.Activator.CreateInstance(GetType());
			mb.gameObject = obj;
			mb.m_bEnabled = m_bEnabled;
			for (System.Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (System.Reflection.FieldInfo field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(this);
					if (value is System.Array) value = ((System.Array)value).Clone();
					field.SetValue(mb, value);
				}
			}
			return mb;
		}
	}
}
