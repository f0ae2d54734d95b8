// Stand-in for the offer-wall ad plugin: records what it is asked.
using UnityEngine;

public static class AdPopCorn
{
	public static void Begin() { Engine.Write("AdPopCorn.Begin"); }
	public static void End() { Engine.Write("AdPopCorn.End"); }
	public static void SetPos(float fX, float fY) { Engine.Write("AdPopCorn.SetPos " + fX + "," + fY); }
}
