// Stand-in for UnityEngine.AsyncOperation: done when the engine has loaded the scene.
namespace UnityEngine
{
	public class AsyncOperation
	{
		public bool isDone;
	}
}
