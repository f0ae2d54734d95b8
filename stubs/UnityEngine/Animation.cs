// Stand-in for UnityEngine.Animation: clips of a length from the layout; a clip that ends with an
// event sends that message to its object, as an animation event does.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private Dictionary<string, float> m_dicLength = new Dictionary<string, float>();
		private Dictionary<string, string> m_dicEvent = new Dictionary<string, string>();
		private string m_strDefault;
		private string m_strClip;
		private float m_fTime;

		public void Play() { if (m_strDefault != null) Play(m_strDefault); }

		public void Play(string strClip)
		{
			m_strClip = strClip;
			m_fTime = 0f;
		}

		public void Stop() { m_strClip = null; }

		internal void Advance(float fDelta)
		{
			if (m_strClip == null) return;
			m_fTime += fDelta;
			float fLength;
			m_dicLength.TryGetValue(m_strClip, out fLength);
			if (m_fTime < fLength) return;
			string strEvent;
			m_dicEvent.TryGetValue(m_strClip, out strEvent);
			m_strClip = null;
			if (strEvent != null) gameObject.SendMessage(strEvent);
		}

		internal override Component CloneFor(GameObject obj)
		{
			Animation copy = (Animation)base.CloneFor(obj);
			copy.m_strClip = null;
			return copy;
		}

		/// <summary>A layout writes a clip as NAME=SECONDS or NAME=SECONDS:EVENT; the first is the default.</summary>
		internal override void SetValue(string strKey, object value)
		{
			string[] arrPart = ((string)value).Split(':');
			m_dicLength[strKey] = float.Parse(arrPart[0], System.Globalization.CultureInfo.InvariantCulture);
			if (arrPart.Length > 1) m_dicEvent[strKey] = arrPart[1];
			if (m_strDefault == null) m_strDefault = strKey;
		}

		internal override System.Type ValueType(string strKey) { return typeof(string); }
	}
}
