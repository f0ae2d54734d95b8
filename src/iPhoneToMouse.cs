using UnityEngine;

/// <summary>
/// The device's touches as the screens read them.
/// </summary>
public class iPhoneToMouse
{
	public struct pos
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static int touchCount {
		get { return Input.touchCount; }
	}

	public static pos GetTouch(int i)
	{
		Touch touch = Input.GetTouch(i);
		pos posTouch = new pos();
		posTouch.phase = touch.phase;
		posTouch.position = touch.position;
		posTouch.deltaPosition = touch.deltaPosition;
		return posTouch;
	}
}
