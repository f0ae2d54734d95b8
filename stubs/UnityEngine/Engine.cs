// Not part of Unity: the engine loop of this stand-in, and what the host and tests drive it with
// (load a scene, step a frame, put a touch or a key in, read the log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine { public MonoBehaviour owner; public IEnumerator body; }

		private static List<GameObject> s_listRoot = new List<GameObject>();
		private static List<MonoBehaviour> s_listBehaviour = new List<MonoBehaviour>();
		private static List<Routine> s_listRoutine = new List<Routine>();
		private static List<KeyValuePair<float, Object>> s_listDestroy = new List<KeyValuePair<float, Object>>();
		private static string s_strPending;
		private static AsyncOperation s_Pending;
		internal static float s_fTime;
		internal static bool s_bQuit;

		/// <summary>What happened: Debug lines, unreceived messages, scene loads, what the plugins were asked.</summary>
		public static List<string> Log = new List<string>();
		public static Action<string> OnLog;
		public static string SceneName { get; private set; }
		public static bool HasQuit { get { return s_bQuit; } }

		public static void Write(string strLine)
		{
			Log.Add(strLine);
			if (OnLog != null) OnLog(strLine);
		}

		/// <summary>Empties the scene, the log and PlayerPrefs, as a fresh install.</summary>
		public static void Reset()
		{
			Unload();
			Log.Clear();
			PlayerPrefs.DeleteAll();
			s_strPending = null;
			s_bQuit = false;
			SceneName = null;
			Input.s_arrTouch = new Touch[0];
			Input.s_eKey = KeyCode.None;
			Time.timeScale = 1f;
		}

		#region .. [Frame] ..
		/// <summary>Puts one touch into Input for the next frame.</summary>
		public static void SetTouch(Vector2 vPosition, TouchPhase ePhase, Vector2 vDelta)
		{
			Touch touch = new Touch();
			touch.position = vPosition;
			touch.phase = ePhase;
			touch.deltaPosition = vDelta;
			Input.s_arrTouch = new Touch[] { touch };
		}

		/// <summary>Puts a key press into Input for the next frame.</summary>
		public static void SetKey(KeyCode eKey) { Input.s_eKey = eKey; }

		public static void Step(int iFrames)
		{
			for (int i = 0; i < iFrames; i++) Step();
		}

		public static void Step()
		{
			foreach (MonoBehaviour mb in s_listBehaviour.ToArray())
				if (Runs(mb) && !mb.m_bStarted) { mb.m_bStarted = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in s_listBehaviour.ToArray())
				if (Runs(mb) && mb.m_bStarted) Call(mb, "Update");
			foreach (Routine routine in s_listRoutine.ToArray())
				if (!routine.owner.m_bDestroyed && !(routine.body.Current is AsyncOperation && !((AsyncOperation)routine.body.Current).isDone))
					Resume(routine);
			foreach (GameObject obj in Objects())
			{
				Animation anim = obj.GetComponent<Animation>();
				if (anim != null && obj.activeInHierarchy && anim.enabled) anim.Advance(Time.deltaTime);
			}
			foreach (MonoBehaviour mb in s_listBehaviour.ToArray())
				if (Runs(mb) && mb.m_bStarted) Call(mb, "LateUpdate");
			s_fTime += Time.deltaTime;
			Input.s_arrTouch = new Touch[0];
			Input.s_eKey = KeyCode.None;
			foreach (KeyValuePair<float, Object> pair in s_listDestroy.ToArray())
				if (pair.Key <= s_fTime + 1e-4f) { s_listDestroy.Remove(pair); DestroyNow(pair.Value); }
			if (s_strPending != null)
			{
				string strScene = s_strPending;
				s_strPending = null;
				LoadScene(strScene);
				s_Pending.isDone = true;
			}
		}

		private static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_bDestroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}
		#endregion

		#region .. [Scenes] ..
		internal static AsyncOperation RequestLoad(string strScene)
		{
			Write("LoadLevel " + strScene);
			s_strPending = strScene;
			s_Pending = new AsyncOperation();
			return s_Pending;
		}

		/// <summary>Replaces the scene with Scenes/NAME.layout (or a layout file) at once; a scene with no layout is not part of this code.</summary>
		public static bool LoadScene(string strScene)
		{
			string strFile = strScene.EndsWith(".layout") ? strScene : null;
			foreach (string strPath in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Scenes"), "*.layout"))
				if (string.Equals(Path.GetFileNameWithoutExtension(strPath), strScene, StringComparison.OrdinalIgnoreCase)) strFile = strPath;
			if (strFile == null)
			{
				Write("Scene " + strScene + " is not part of this code; the scene stays");
				return false;
			}
			Unload();
			SceneName = Path.GetFileNameWithoutExtension(strFile);
			Write("Scene " + SceneName + " loaded");
			List<GameObject> listRoot = Layout.Build(strFile);
			foreach (GameObject obj in listRoot) Enter(obj);
			s_listBehaviour.Sort((a, b) => a.m_iOrder.CompareTo(b.m_iOrder));
			foreach (MonoBehaviour mb in s_listBehaviour.ToArray())
			{
				if (mb.m_bDestroyed || mb.m_bAwake || !mb.gameObject.activeInHierarchy) continue;
				mb.m_bAwake = true;
				Call(mb, "Awake");
				if (mb.enabled && !mb.m_bDestroyed) Call(mb, "OnEnable");
			}
			return true;
		}

		private static void Unload()
		{
			foreach (GameObject obj in s_listRoot.ToArray()) if (obj.activeInHierarchy) Sleep(obj);
			// Objects of the old scene get OnDisable but never OnDestroy here, unlike Unity, which
			// calls OnDestroy on unload.
			foreach (GameObject obj in Objects()) obj.m_bDestroyed = true;
			foreach (MonoBehaviour mb in s_listBehaviour) mb.m_bDestroyed = true;
			s_listRoot.Clear();
			s_listBehaviour.Clear();
			s_listRoutine.Clear();
			s_listDestroy.Clear();
		}
		#endregion

		#region .. [Objects] ..
		/// <summary>Every object of the scene, parents before children, in layout order.</summary>
		public static IEnumerable<GameObject> Objects()
		{
			List<GameObject> listAll = new List<GameObject>();
			foreach (GameObject obj in s_listRoot.ToArray()) Collect(obj, listAll);
			return listAll;
		}

		private static void Collect(GameObject obj, List<GameObject> listAll)
		{
			listAll.Add(obj);
			foreach (Transform child in obj.transform.m_listChild.ToArray()) Collect(child.gameObject, listAll);
		}

		internal static bool PathMatches(GameObject obj, string strPath)
		{
			string[] arrPart = strPath.Split('/');
			Transform current = obj.transform;
			for (int i = arrPart.Length - 1; i >= 0; i--)
			{
				if (current == null || current.gameObject.name != arrPart[i]) return false;
				current = current.parent;
			}
			return true;
		}

		internal static void AddRoot(GameObject obj) { if (!s_listRoot.Contains(obj)) s_listRoot.Add(obj); }
		internal static void RemoveRoot(GameObject obj) { s_listRoot.Remove(obj); }

		private static void Enter(GameObject obj)
		{
			obj.m_bInScene = true;
			if (obj.transform.parent == null) AddRoot(obj);
			foreach (Component comp in obj.m_listComponent)
				if (comp is MonoBehaviour) s_listBehaviour.Add((MonoBehaviour)comp);
			foreach (Transform child in obj.transform.m_listChild) Enter(child.gameObject);
		}

		/// <summary>Awake and OnEnable for an object coming into the scene or turned on, and its active children.</summary>
		internal static void Wake(GameObject obj)
		{
			foreach (Component comp in obj.m_listComponent.ToArray())
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb == null) continue;
				if (!mb.m_bAwake) { mb.m_bAwake = true; Call(mb, "Awake"); }
				if (mb.enabled && !mb.m_bDestroyed) Call(mb, "OnEnable");
			}
			foreach (Transform child in obj.transform.m_listChild.ToArray())
				if (child.gameObject.m_bActive) Wake(child.gameObject);
		}

		internal static void Sleep(GameObject obj)
		{
			foreach (Component comp in obj.m_listComponent.ToArray())
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.m_bAwake && mb.enabled) Call(mb, "OnDisable");
			}
			foreach (Transform child in obj.transform.m_listChild.ToArray())
				if (child.gameObject.m_bActive) Sleep(child.gameObject);
		}

		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<object, object> dicMap = new Dictionary<object, object>();
			GameObject copy = Copy(original, dicMap);
			copy.name = original.name + "(Clone)";
			foreach (object value in dicMap.Values)
				if (value is Component && !(value is Transform)) Repoint((Component)value, dicMap);
			Enter(copy);
			if (copy.activeInHierarchy) Wake(copy);
			return copy;
		}

		private static GameObject Copy(GameObject original, Dictionary<object, object> dicMap)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.m_bActive = original.m_bActive;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			dicMap[original] = copy;
			dicMap[original.transform] = copy.transform;
			foreach (Component comp in original.m_listComponent)
			{
				if (comp is Transform) continue;
				Component compCopy = comp.CloneFor(copy);
				copy.m_listComponent.Add(compCopy);
				dicMap[comp] = compCopy;
			}
			foreach (Transform child in original.transform.m_listChild)
				Copy(child.gameObject, dicMap).transform.SetParent(copy.transform);
			return copy;
		}

		private static void Repoint(Component comp, Dictionary<object, object> dicMap)
		{
			for (Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(comp);
					object mapped;
					if (value is Object && dicMap.TryGetValue(value, out mapped)) field.SetValue(comp, mapped);
				}
		}

		internal static void Destroy(Object obj, float fDelay)
		{
			if (obj != null) s_listDestroy.Add(new KeyValuePair<float, Object>(s_fTime + fDelay, obj));
		}

		/// <summary>
		/// Only a GameObject is destroyed here. A component passed to Destroy stays, unlike Unity,
		/// which removes it.
		/// </summary>
		private static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null || go.m_bDestroyed) return;
			if (go.m_bInScene && go.activeInHierarchy) Sleep(go);
			if (go.transform.parent != null) go.transform.parent.m_listChild.Remove(go.transform);
			s_listRoot.Remove(go);
			List<GameObject> listAll = new List<GameObject>();
			Collect(go, listAll);
			foreach (GameObject each in listAll)
			{
				each.m_bDestroyed = true;
				foreach (Component comp in each.m_listComponent)
				{
					comp.m_bDestroyed = true;
					if (comp is MonoBehaviour) s_listBehaviour.Remove((MonoBehaviour)comp);
				}
			}
		}
		#endregion

		#region .. [Messages] ..
		private static MethodInfo FindMethod(Type type, string strMethod)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (method.Name == strMethod && method.GetParameters().Length <= 1) return method;
			return null;
		}

		/// <summary>Calls a script's own method, logging what it throws as Unity does.</summary>
		internal static void Call(MonoBehaviour mb, string strMethod)
		{
			MethodInfo method = FindMethod(mb.GetType(), strMethod);
			if (method != null && method.GetParameters().Length == 0) Invoke(mb, method, null);
		}

		private static void Invoke(MonoBehaviour mb, MethodInfo method, object[] arrArg)
		{
			try
			{
				object ret = method.Invoke(mb, arrArg);
				if (ret is IEnumerator) StartCoroutine(mb, (IEnumerator)ret);
			}
			catch (TargetInvocationException e)
			{
				Write("Exception in " + mb.GetType().Name + "." + method.Name + ": " + e.InnerException);
			}
		}

		internal static void Send(GameObject obj, string strMethod, bool bValue, object value)
		{
			bool bReceived = false;
			foreach (Component comp in obj.m_listComponent.ToArray())
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb == null) continue;
				MethodInfo method = FindMethod(mb.GetType(), strMethod);
				if (method == null) continue;
				bReceived = true;
				Invoke(mb, method, method.GetParameters().Length == 0 ? null : new object[] { bValue ? value : null });
			}
			if (!bReceived) Write("SendMessage " + strMethod + " has no receiver! (" + obj.name + ")" + (bValue && value != null ? ": " + value : string.Empty));
		}

		internal static object StartCoroutine(MonoBehaviour mb, IEnumerator body)
		{
			Routine routine = new Routine();
			routine.owner = mb;
			routine.body = body;
			s_listRoutine.Add(routine);
			Resume(routine);
			return routine;
		}

		private static void Resume(Routine routine)
		{
			bool bMore;
			try { bMore = routine.body.MoveNext(); }
			catch (Exception e) { Write("Exception in coroutine: " + e); bMore = false; }
			if (!bMore) s_listRoutine.Remove(routine);
		}
		#endregion

		#region .. [For the host and tests] ..
		/// <summary>Touches an active object on screen of that name (one that can be touched first), else one showing that text, where it is, and lets go.</summary>
		public static bool Tap(string strName)
		{
			GameObject obj = null;
			foreach (GameObject each in Objects())
			{
				Collider col = each.GetComponent<Collider>();
				if (each.activeInHierarchy && col != null && col.enabled && PathMatches(each, strName) && OnScreen(each)) { obj = each; break; }
			}
			if (obj == null)
				foreach (GameObject each in Objects())
					if (each.activeInHierarchy && OnScreen(each) && (PathMatches(each, strName) || each.renderer != null && each.renderer.enabled && Text(each) == strName)) { obj = each; break; }
			if (obj == null || Camera.main == null) return false;
			Vector3 vScreen = Camera.main.WorldToScreenPoint(obj.transform.position);
			Vector2 vPoint = new Vector2(vScreen.x, vScreen.y);
			SetTouch(vPoint, TouchPhase.Began, new Vector2(0f, 0f));
			Step();
			SetTouch(vPoint, TouchPhase.Ended, new Vector2(0f, 0f));
			Step();
			return true;
		}

		private static bool OnScreen(GameObject obj)
		{
			Vector3 vScreen = Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(obj.transform.position);
			return vScreen.x >= 0 && vScreen.x <= Screen.width && vScreen.y >= 0 && vScreen.y <= Screen.height;
		}

		/// <summary>A swipe of fDeltaX pixels sideways and fDeltaY up, over six frames: from the middle of the screen, or of its left half when it goes up or down (where the hell result's ranking is).</summary>
		public static void Drag(float fDeltaX, float fDeltaY = 0f)
		{
			Vector2 vStart = new Vector2(Screen.width / (fDeltaY == 0f ? 2f : 4f), Screen.height / 2f);
			SetTouch(vStart, TouchPhase.Began, new Vector2(0f, 0f));
			Step();
			for (int i = 1; i <= 5; i++)
			{
				SetTouch(vStart + new Vector2(fDeltaX * i / 5f, fDeltaY * i / 5f), TouchPhase.Moved, new Vector2(fDeltaX / 5f, fDeltaY / 5f));
				Step();
			}
			SetTouch(vStart + new Vector2(fDeltaX, fDeltaY), TouchPhase.Ended, new Vector2(0f, 0f));
			Step();
		}

		/// <summary>The active, visible objects on screen with their screen point and any text they show, else the texture they show.</summary>
		public static List<string> Show()
		{
			List<string> listLine = new List<string>();
			Camera cam = Camera.main;
			foreach (GameObject obj in Objects())
			{
				Renderer rend = obj.renderer;
				if (!obj.activeInHierarchy || rend == null || !rend.enabled) continue;
				string strLine = obj.name;
				if (!OnScreen(obj)) continue;
				if (cam != null)
				{
					Vector3 vScreen = cam.WorldToScreenPoint(obj.transform.position);
					strLine += " @" + (int)vScreen.x + "," + (int)vScreen.y;
				}
				string strText = Text(obj);
				if (strText != null) strLine += " \"" + strText + "\"";
				else if (rend.material.mainTexture != null) strLine += " [" + rend.material.mainTexture.name + "]";
				listLine.Add(strLine);
			}
			return listLine;
		}

		/// <summary>The text an object shows (a TextMesh or a script's text), or null.</summary>
		public static string Text(GameObject obj)
		{
			foreach (Component comp in obj.m_listComponent)
			{
				FieldInfo field = comp.GetType().GetField("text");
				object value = field == null ? null : field.GetValue(comp);
				if (value != null && value.ToString() != string.Empty) return value.ToString();
			}
			return null;
		}
		#endregion
	}
}
