using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh install: an empty scene, PlayerPrefs and log, no singletons and
/// no plugin listeners left from another test, and billing answering unpaid.
/// </summary>
public static class TestGame
{
	public static void Fresh()
	{
		Engine.Reset();
		IABAndroid.AnswerPaid(false);
		foreach (Assembly asm in new[] { typeof(Engine).Assembly, typeof(GameManager).Assembly })
			foreach (Type type in asm.GetTypes())
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (typeof(Delegate).IsAssignableFrom(field.FieldType) || field.Name == "s_Instance" || field.Name == "s_dicString")
						field.SetValue(null, null);
		ZombieManagerScript.ResultGameData = new GameResultData();
		SelectManagerScript.m_vLastPosition = Vector3.zero;
		MissionManagerScript.m_bMissionCompletePopUp = false;
	}

	/// <summary>Starts the program as a player does: the first scene, then the menu.</summary>
	public static void Start()
	{
		Fresh();
		Engine.LoadScene("Loading");
		Engine.Step(2);
	}

	/// <summary>Loads a scene as the editor does and runs it for a second.</summary>
	public static void Open(string strScene)
	{
		Engine.LoadScene(strScene);
		Engine.Step(60);
	}

	/// <summary>The menu after its first-visit glide, with the daily quest closed.</summary>
	public static void Menu()
	{
		Start();
		Engine.Step(120);
		Tap("UI_popup_ok");
	}

	/// <summary>Taps an object and runs one more frame, so that what the tap opened has started.</summary>
	public static void Tap(string strName)
	{
		Assert.True(Engine.Tap(strName));
		Engine.Step();
	}

	public static bool Logged(string strPart) { return Engine.Log.Any(strLine => strLine.Contains(strPart)); }

	public static void NoErrors() { Assert.DoesNotContain(Engine.Log, strLine => strLine.StartsWith("Exception")); }

	public static T Script<T>(string strObject) where T : Component { return GameObject.Find(strObject).GetComponent<T>(); }

	public static string Text(string strObject) { return Engine.Text(GameObject.Find(strObject)); }

	public static bool Shown(string strObject) { return Engine.Show().Any(strLine => strLine.StartsWith(strObject + " ")); }

	/// <summary>Marks every objective of a set (index) done, as rounds would.</summary>
	public static void CompleteSet(int iSet)
	{
		foreach (ObjectiveData objData in GameManager.instance.GetArrayObjective(iSet, -1)) objData.Success = true;
	}
}
