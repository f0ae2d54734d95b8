// Stand-in for UnityEngine.GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_listComponent = new List<Component>();
		internal bool m_bActive = true;
		internal bool m_bInScene;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string strName)
		{
			name = strName;
			transform = new Transform();
			transform.gameObject = this;
			m_listComponent.Add(transform);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeInHierarchy
		{
			get { return m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return m_bActive; }
			set
			{
				if (m_bActive == value) return;
				bool bWas = activeInHierarchy;
				m_bActive = value;
				if (!m_bInScene) return;
				if (!bWas && activeInHierarchy) Engine.Wake(this);
				else if (bWas && !activeInHierarchy) Engine.Sleep(this);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component comp in m_listComponent)
				if (comp is T) return (T)comp;
			return null;
		}

		public Component GetComponent(string strType)
		{
			foreach (Component comp in m_listComponent)
				if (comp.GetType().Name == strType) return comp;
			return null;
		}

		internal void AddComponent(Component comp)
		{
			comp.gameObject = this;
			m_listComponent.Add(comp);
		}

		public void SendMessage(string strMethod) { Engine.Send(this, strMethod, false, null); }
		public void SendMessage(string strMethod, object value) { Engine.Send(this, strMethod, true, value); }
		/// <summary>
		/// Any string just compares here; Unity reports an error when the tag is not defined.
		/// </summary>
		public bool CompareTag(string strTag) { return tag == strTag; }

		/// <summary>The first active object of that name, or of that path ("Parent/Child").</summary>
		public static GameObject Find(string strName)
		{
			foreach (GameObject obj in Engine.Objects())
				if (obj.activeInHierarchy && Engine.PathMatches(obj, strName)) return obj;
			return null;
		}
	}
}
