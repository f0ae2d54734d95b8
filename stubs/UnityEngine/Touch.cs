// Stand-in for UnityEngine.Touch.
namespace UnityEngine
{
	/// <summary>
	/// Unity's Touch also has fingerId, tapCount and deltaTime; this one has only these three
	/// fields.
	/// </summary>
	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}
}
