// Stand-in for UnityEngine.Transform: positions add up along the parents; scale and rotation are kept as values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> m_listChild = new List<Transform>();
		private Transform m_Parent;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		/// <summary>Setting the parent keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 vWorld = position;
				SetParent(value);
				position = vWorld;
			}
		}

		internal void SetParent(Transform newParent)
		{
			if (m_Parent != null) m_Parent.m_listChild.Remove(this);
			else Engine.RemoveRoot(gameObject);
			m_Parent = newParent;
			if (m_Parent != null) m_Parent.m_listChild.Add(this);
			else if (gameObject.m_bInScene) Engine.AddRoot(gameObject);
		}

		/// <summary>A child by name, or by path ("a/b"), active or not.</summary>
		public Transform FindChild(string strName)
		{
			Transform current = this;
			foreach (string strPart in strName.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in current.m_listChild)
					if (child.gameObject.name == strPart) { found = child; break; }
				if (found == null) return null;
				current = found;
			}
			return current;
		}

		/// <summary>The children, as foreach over a transform gives them.</summary>
		public IEnumerator GetEnumerator() { return m_listChild.ToArray().GetEnumerator(); }

		internal override Component CloneFor(GameObject obj) { throw new System.InvalidOperationException(); }
	}
}
