// Stand-in for UnityEngine.Resources: files under Resources/ by path without extension, any case.
// A .png is a Texture2D, a .layout a prefab, any other file a TextAsset.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static Dictionary<string, string> s_dicFile;
		private static Dictionary<string, Object> s_dicLoaded = new Dictionary<string, Object>();

		public static Object Load(string strPath)
		{
			string strKey = strPath.ToLowerInvariant();
			Object obj;
			if (s_dicLoaded.TryGetValue(strKey, out obj)) return obj;
			if (s_dicFile == null)
			{
				s_dicFile = new Dictionary<string, string>();
				string strRoot = Path.Combine(System.AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(strRoot))
					foreach (string strFile in Directory.GetFiles(strRoot, "*", SearchOption.AllDirectories))
					{
						string strRel = Path.GetRelativePath(strRoot, strFile).Replace('\\', '/');
						s_dicFile[strRel.Substring(0, strRel.Length - Path.GetExtension(strRel).Length).ToLowerInvariant()] = strFile;
					}
			}
			string strFound;
			// A missing path gives null as in Unity, but this stub also writes a line through
			// Engine.Write.
			if (!s_dicFile.TryGetValue(strKey, out strFound)) { Engine.Write("Resources.Load: no " + strPath); return null; }
			string strExt = Path.GetExtension(strFound).ToLowerInvariant();
			if (strExt == ".png") obj = new Texture2D();
			else if (strExt == ".layout") obj = Layout.Build(strFound)[0];
			else obj = new TextAsset() { text = File.ReadAllText(strFound) };
			if (!(obj is GameObject)) obj.name = Path.GetFileNameWithoutExtension(strFound);
			s_dicLoaded[strKey] = obj;
			return obj;
		}
	}
}
