// Not part of Unity: builds a scene or a prefab from a plain layout file, in place of Unity's own
// scene and prefab files. One object a line, children indented by a tab:
//   NAME [X,Y,Z] [tag=TAG] [scale=X,Y,Z] [off] [hidden] [in=PATH]
//   	+TYPE KEY=VALUE ...      a component with inspector values; +-TYPE is a disabled one
// off makes the object inactive; hidden turns off the renderers and colliders of it and its children;
// in=PATH puts the object under another one of the file (so it can wake before it). A value is a
// number, a word, "quoted text", X,Y,Z, [A,B] for an array, res:PATH for a resource, or the name or
// path (Parent/Child) of an object of the same file. Objects with a collider, a text or a sprite get
// a Renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Layout
	{
		private static Dictionary<string, Type> s_dicType = new Dictionary<string, Type>();

		public static List<GameObject> Build(string strFile)
		{
			List<GameObject> listRoot = new List<GameObject>();
			List<GameObject> listAll = new List<GameObject>();
			List<GameObject> listHidden = new List<GameObject>();
			List<Action> listLate = new List<Action>();
			List<GameObject> listLevel = new List<GameObject>();
			int iLine = 0;
			foreach (string strRaw in File.ReadAllLines(strFile))
			{
				iLine++;
				string strTrim = strRaw.Trim();
				if (strTrim.Length == 0 || strTrim.StartsWith("#")) continue;
				int iDepth = 0;
				while (strRaw[iDepth] == '\t') iDepth++;
				List<string> listToken = Split(strTrim);
				try
				{
					if (strTrim.StartsWith("+"))
						AddComponent(listLevel[iDepth - 1], listToken, listAll, listLate);
					else
					{
						GameObject obj = new GameObject(listToken[0]);
						if (iDepth > 0) obj.transform.SetParent(listLevel[iDepth - 1].transform);
						else listRoot.Add(obj);
						while (listLevel.Count > iDepth) listLevel.RemoveAt(listLevel.Count - 1);
						listLevel.Add(obj);
						listAll.Add(obj);
						for (int i = 1; i < listToken.Count; i++)
						{
							string strToken = listToken[i];
							if (strToken == "off") obj.m_bActive = false;
							else if (strToken == "hidden") listHidden.Add(obj);
							else if (strToken.StartsWith("tag=")) obj.tag = strToken.Substring(4);
							else if (strToken.StartsWith("scale=")) obj.transform.localScale = ParseVector(strToken.Substring(6));
							else if (strToken.StartsWith("in="))
							{
								string strPath = strToken.Substring(3);
								GameObject child = obj;
								listRoot.Remove(obj);
								listLate.Insert(0, () => child.transform.SetParent(Find(listAll, strPath).transform));
							}
							else obj.transform.localPosition = ParseVector(strToken);
						}
					}
				}
				catch (Exception e)
				{
					throw new Exception(Path.GetFileName(strFile) + " line " + iLine + ": " + e.Message, e);
				}
			}
			foreach (Action late in listLate) late();
			foreach (GameObject obj in listHidden) Hide(obj);
			return listRoot;
		}

		private static void Hide(GameObject obj)
		{
			if (obj.renderer != null) obj.renderer.enabled = false;
			Collider col = obj.GetComponent<Collider>();
			if (col != null) col.enabled = false;
			foreach (Transform child in obj.transform.m_listChild) Hide(child.gameObject);
		}

		private static void AddComponent(GameObject obj, List<string> listToken, List<GameObject> listAll, List<Action> listLate)
		{
			string strType = listToken[0].Substring(1);
			bool bEnabled = !strType.StartsWith("-");
			strType = strType.TrimStart('-');
			Type type = FindType(strType);
			Component comp = (Component)Activator.CreateInstance(type);
			obj.AddComponent(comp);
			if (comp is Behaviour) ((Behaviour)comp).m_bEnabled = bEnabled;
			if ((comp is Collider || comp is TextMesh || comp is ParticleEmitter || strType == "ExText" || strType == "Sprite") && obj.renderer == null)
				obj.AddComponent(new Renderer());
			for (int i = 1; i < listToken.Count; i++)
			{
				int iEq = listToken[i].IndexOf('=');
				string strKey = listToken[i].Substring(0, iEq);
				string strValue = listToken[i].Substring(iEq + 1);
				Type valueType = comp.ValueType(strKey);
				if (IsReference(valueType))
					listLate.Add(() => comp.SetValue(strKey, Convert(strValue, valueType, listAll)));
				else
					comp.SetValue(strKey, Convert(strValue, valueType, listAll));
			}
		}

		private static bool IsReference(Type type)
		{
			return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (type.IsArray && IsReference(type.GetElementType()));
		}

		private static object Convert(string strValue, Type type, List<GameObject> listAll)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (type.IsArray)
			{
				string strInner = strValue.Trim('[', ']');
				string[] arrPart = strInner.Length == 0 ? new string[0] : strInner.Split(',');
				Array arr = Array.CreateInstance(type.GetElementType(), arrPart.Length);
				for (int i = 0; i < arrPart.Length; i++) arr.SetValue(Convert(arrPart[i], type.GetElementType(), listAll), i);
				return arr;
			}
			if (type == typeof(string)) return strValue;
			if (type == typeof(int)) return int.Parse(strValue, inv);
			if (type == typeof(float)) return float.Parse(strValue, inv);
			if (type == typeof(bool)) return bool.Parse(strValue);
			if (type == typeof(Vector3)) return ParseVector(strValue);
			// A clip here is only a name with no audio data, unlike a Unity AudioClip.
			if (type == typeof(AudioClip)) return new AudioClip() { name = strValue };
			if (strValue.StartsWith("res:")) return Resources.Load(strValue.Substring(4));
			GameObject obj = Find(listAll, strValue);
			if (type == typeof(GameObject)) return obj;
			Component comp = null;
			foreach (Component each in obj.m_listComponent) if (type.IsInstanceOfType(each)) comp = each;
			if (comp == null) throw new Exception(strValue + " has no " + type.Name);
			return comp;
		}

		private static GameObject Find(List<GameObject> listAll, string strPath)
		{
			foreach (GameObject obj in listAll)
				if (Engine.PathMatches(obj, strPath)) return obj;
			throw new Exception("no object " + strPath);
		}

		private static Vector3 ParseVector(string strValue)
		{
			string[] arrPart = strValue.Split(',');
			CultureInfo inv = CultureInfo.InvariantCulture;
			return new Vector3(float.Parse(arrPart[0], inv), float.Parse(arrPart[1], inv), arrPart.Length > 2 ? float.Parse(arrPart[2], inv) : 0f);
		}

		private static Type FindType(string strName)
		{
			Type type;
			if (s_dicType.TryGetValue(strName, out type)) return type;
			try { Assembly.Load("Game"); } catch (Exception) { }
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = asm.GetType(strName) ?? asm.GetType("UnityEngine." + strName);
				if (type != null && typeof(Component).IsAssignableFrom(type)) break;
				type = null;
			}
			if (type == null) throw new Exception("no component type " + strName);
			s_dicType[strName] = type;
			return type;
		}

		private static List<string> Split(string strLine)
		{
			List<string> listToken = new List<string>();
			string strCurrent = string.Empty;
			bool bQuote = false, bAny = false;
			foreach (char c in strLine)
			{
				if (c == '"') { bQuote = !bQuote; bAny = true; }
				else if (char.IsWhiteSpace(c) && !bQuote)
				{
					if (bAny) listToken.Add(strCurrent);
					strCurrent = string.Empty;
					bAny = false;
				}
				else { strCurrent += c; bAny = true; }
			}
			if (bAny) listToken.Add(strCurrent);
			return listToken;
		}
	}
}
