// The host example: it does Unity's part. It starts at the first scene (or the scene named after
// "--"), then reads one command a line and runs the engine on for a second after each, printing
// the log as it goes. The commands are listed in README.md.
using System;
using System.Reflection;
using UnityEngine;

Engine.OnLog = strLine => Console.WriteLine("  " + strLine);
Engine.LoadScene(args.Length > 0 ? args[0] : "Loading");
Engine.Step(60);
Console.WriteLine("ready: tap NAME, drag DX [DY], back, alert BUTTON, wait SECONDS, load SCENE, set TARGET VALUE, show, quit");

string strInput;
while (!Engine.HasQuit && (strInput = Console.ReadLine()) != null)
{
	string[] arrWord = strInput.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	if (arrWord.Length == 0) continue;
	string strArg = arrWord.Length > 1 ? arrWord[1] : string.Empty;
	int iFrames = 60;
	switch (arrWord[0])
	{
	case "tap":
		if (!Engine.Tap(strArg)) Console.WriteLine("no active object " + strArg);
		break;
	case "drag":
		string[] arrDelta = strArg.Split(' ');
		Engine.Drag(float.Parse(arrDelta[0]), arrDelta.Length > 1 ? float.Parse(arrDelta[1]) : 0f);
		break;
	case "back":
		Engine.SetKey(KeyCode.Escape);
		break;
	case "alert":
		if (!EtceteraAndroid.PressAlertButton(strArg)) Console.WriteLine("no alert shows " + strArg);
		break;
	case "wait":
		iFrames = (int)(float.Parse(strArg) * 60);
		break;
	case "load":
		Engine.LoadScene(strArg);
		break;
	case "set":
		bool bSet;
		try { bSet = Set(strArg); }
		catch (Exception) { bSet = false; }
		Console.WriteLine(bSet ? "set " + strArg : "cannot set " + strArg);
		break;
	case "show":
		foreach (string strLine in Engine.Show()) Console.WriteLine(strLine);
		continue;
	case "quit":
		return;
	default:
		Console.WriteLine("unknown command " + arrWord[0]);
		continue;
	}
	Engine.Step(iFrames);
}

// Stands in for the game round, which this code does not hold: writes a value it leaves behind,
// after the day check that would otherwise wipe today's kills.
static bool Set(string strArg)
{
	string[] arrPart = strArg.Split(' ');
	GameManager.instance.DailyQuestDayCheck();
	if (arrPart[0] == "kills" && arrPart.Length == 2)
	{
		ZombieManagerScript.ResultGameData.iCountZombieKill = int.Parse(arrPart[1]);
		return true;
	}
	if (arrPart[0] == "grade" && arrPart.Length == 3)
	{
		// As the round saves a stage's grade for the current gun.
		GRADE eGrade = (GRADE)Enum.Parse(typeof(GRADE), "GRADE_" + arrPart[2]);
		PlayerPrefs.SetInt("Grade" + GameManager.instance.strGun + "_" + arrPart[1], (int)eGrade);
		return true;
	}
	if (arrPart[0] == "objective" && arrPart.Length == 3)
	{
		// As ResultObjectiveScript.SetSuccess marks a group of a set (1-5) done.
		foreach (ObjectiveData objData in GameManager.instance.GetArrayObjective(int.Parse(arrPart[1]) - 1, int.Parse(arrPart[2])))
			objData.Success = true;
		return true;
	}
	if (arrPart[0] == "MissionComplete" && arrPart.Length == 2)
	{
		MissionManagerScript.m_bMissionCompletePopUp = bool.Parse(arrPart[1]);
		return true;
	}
	string[] arrRound = { "Gp", "UserExp", "CurrentHellWave", "CurrentHellWaveMaxKill", "CurrentHellKill", "TodayTotalKill", "MissionPlayCount", "OBJECTIVE_CLEAR" };
	if (arrPart.Length != 2 || Array.IndexOf(arrRound, arrPart[0]) < 0) return false;
	object target = arrPart[0] == "OBJECTIVE_CLEAR" ? (object)GameSetting.instance : GameManager.instance;
	MemberInfo member = target.GetType().GetMember(arrPart[0])[0];
	Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
	object value = Convert.ChangeType(arrPart[1], type);
	if (member is FieldInfo) ((FieldInfo)member).SetValue(target, value);
	else ((PropertyInfo)member).SetValue(target, value);
	return true;
}
