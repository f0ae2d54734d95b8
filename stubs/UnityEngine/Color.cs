// Stand-in for UnityEngine.Color.
namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float fR, float fG, float fB, float fA) { r = fR; g = fG; b = fB; a = fA; }
		public Color(float fR, float fG, float fB) { r = fR; g = fG; b = fB; a = 1f; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}
}
