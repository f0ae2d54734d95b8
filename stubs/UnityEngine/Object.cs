// Stand-in for UnityEngine.Object: names, Instantiate and Destroy (at the end of the frame, or after a delay).
namespace UnityEngine
{
	public class Object
	{
		private string m_strName = string.Empty;
		internal bool m_bDestroyed;

		public virtual string name { get { return m_strName; } set { m_strName = value; } }

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject obj = Engine.Instantiate((GameObject)original);
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			return obj;
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float fDelay) { Engine.Destroy(obj, fDelay); }

		public override string ToString() { return name; }
	}
}
