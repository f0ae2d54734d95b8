/*
 * Loads single scenes on top of a started game and drives them with taps, drags and frame steps,
 * reading labels, textures, camera position, log lines and GameManager values. State is staged
 * through GameManager fields and PlayerPrefs keys before a scene opens, and the assertions read
 * what the screen made of it. Every test begins with TestGame.Start, and Dispose fails it on any
 * logged line starting with Exception.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The stage screen, the rank-up popup, the hell wave result, the failed-round notice and the
/// objective test helper.
/// </summary>
public class ScreenTests : System.IDisposable
{
	/// <summary>No script threw along the way.</summary>
	public void Dispose() { TestGame.NoErrors(); }

	public ScreenTests() { TestGame.Start(); }

	[Fact]
	public void StageScreenShowsGradesAndLocksAndStartsStages()
	{
		// An S grade on M1911 stage 1 gives that stage's cleared mark the S texture and turns its
		// particle emitter on.
		PlayerPrefs.SetInt("GradeM1911_1", (int)GRADE.GRADE_S);
		TestGame.Open("mission");
		Transform cleared = GameObject.Find("MissionCleared(Clone)").transform;
		Assert.Equal("UI_result_gradeS", cleared.FindChild("UI_mission_grade").renderer.material.mainTexture.name);
		Assert.True(cleared.FindChild("GradeParticle").GetComponent<ParticleEmitter>().enabled);
		Assert.True(TestGame.Shown("Text_NumArea") && TestGame.Shown("Lock(Clone)"));
		Assert.Equal("Lv. 1/5", TestGame.Text("Text_NumWeaponLv"));

		// On a first play, tapping stage 2 leaves Stage at 0 and loads Game1.
		TestGame.Tap("2");
		Assert.Equal(0, GameManager.instance.Stage);
		Assert.True(TestGame.Logged("LoadLevel Game1"));

		// With MissionPlayCount at 2, Tutorial keeps the mission scene with Stage 0, and stage 2
		// is recorded as LastStage.
		GameManager.instance.MissionPlayCount = 2;
		TestGame.Open("mission");
		TestGame.Tap("Tutorial");
		Engine.Step();
		Assert.Equal("mission", Engine.SceneName);
		Assert.Equal(0, GameManager.instance.Stage);
		TestGame.Open("mission");
		TestGame.Tap("2");
		Assert.Equal(2, GameManager.instance.LastStage);

		TestGame.Open("mission");
		TestGame.Tap("Locked");
		// A locked stage changes nothing; three drags of -300, each followed by 15 frames, move
		// the camera three widths of 480, from 240 to 1680.
		Assert.Equal(2, GameManager.instance.LastStage);
		for (int i = 0; i < 3; i++) { Engine.Drag(-300); Engine.Step(15); }
		Assert.Equal(240f + 3 * 480f, Camera.main.transform.position.x);
		TestGame.Tap("UI_mission_hell");
		Assert.Equal(GameSetting.HELLWAVE_GAMESTAGE, GameManager.instance.Stage);

		TestGame.Open("mission");
		// Quit reaches the Select scene one frame after the tap.
		TestGame.Tap("UI_mission_quit");
		Engine.Step();
		Assert.Equal("Select", Engine.SceneName);
	}

	[Fact]
	public void RankUpPopupShowsTheRankPaysOnceAndPostsForTheBonus()
	{
		// A completed set 0, hell gate experience and LastStage 11 make the mission scene open
		// with the Colonel popup, which pays 1000 Gp and disables the mission camera script.
		TestGame.CompleteSet(0);
		GameManager.instance.UserExp = GameSetting.HELLGATE_MINLEVEL_EXP;
		GameManager.instance.LastStage = 11;
		TestGame.Open("mission");
		Assert.Equal("Colonel", TestGame.Text("Text_Lv"));
		Assert.Equal("EXP +16% / HP +8%", TestGame.Text("Text_LvBenefit"));
		Assert.True(GradePopUpScript.LevelHellGate);
		Assert.Equal(1000, GameManager.instance.Gp);
		Assert.False(TestGame.Script<MissionManagerScript>("MissionCamera").enabled);

		// The post adds 100 Gp, 1000 to 1100, with its bonus label; OK closes the popup and
		// enables the camera script again.
		TestGame.Tap("Facebook");
		Assert.True(TestGame.Logged("I've Achieved Colonel Rank."));
		Assert.Equal(1100, GameManager.instance.Gp);
		Assert.True(TestGame.Shown("FeedBonus(Clone)"));
		Assert.Equal("+100 Gp", TestGame.Text("FeedBonus(Clone)"));
		TestGame.Tap("UI_popup_ok");
		Assert.False(TestGame.Shown("Text_Lv"));
		Assert.True(TestGame.Script<MissionManagerScript>("MissionCamera").enabled);

		// Reopening shows no rank popup and Gp stays 1100, so the rank is paid once.
		TestGame.Open("mission");
		Assert.False(TestGame.Shown("Text_Lv"));
		Assert.Equal(1100, GameManager.instance.Gp);
	}

	[Fact]
	public void HellResultQueuesPopupsThenFillsTheGaugeAndPosts()
	{
		GameManager gm = GameManager.instance;
		// The daily check runs first so the counts are today's; opening the result copies the 350
		// kills to BeforTodayTotalKill, and the label shows the wave's 50 kills.
		gm.DailyQuestDayCheck();
		gm.TodayTotalKill = 350;
		gm.CurrentHellWave = 3;
		gm.CurrentHellWaveMaxKill = 50;
		gm.CurrentHellKill = 300;
		gm.UserExp = 3000;
		TestGame.Open("ResultHell");
		Assert.Equal("50 killed", TestGame.Text("Text_Killed"));
		Assert.Equal("Wave 3", TestGame.Text("Text_Wave"));
		Assert.NotNull(GameObject.Find("DailyQuestPopUp(Clone)"));
		Assert.Equal(350, gm.BeforTodayTotalKill);

		// Closing the daily quest logs that SetScript found no receiver on RewardPopUp, and the
		// test then sends SetPopUp to Result to start the gauge.
		TestGame.Tap("UI_popup_ok");
		Assert.True(TestGame.Logged("SendMessage SetScript has no receiver! (RewardPopUp)"));
		GameObject.Find("Result").SendMessage("SetPopUp");
		Engine.Step(120);
		// After 120 frames the bar's x scale is 50, consistent with LevelRate 0.5 at 3000 exp.
		Assert.Equal(50f, GameObject.Find("UI_result_exp").transform.localScale.x, 2);
		Assert.False(TestGame.Shown("GradeParticle"));

		TestGame.Tap("back2/Facebook");
		TestGame.Tap("back2/Twitter");
		Assert.True(TestGame.Logged("TwitterAndroid.postUpdate I Killed 50 Zombies in the Hell Wave!"));
		// The two posts together add 200 Gp, and the Twitter text carries the 50 kills.
		Assert.Equal(200, gm.Gp);
		TestGame.Tap("Quit");
		Engine.Step();
		Assert.Equal("mission", Engine.SceneName);
	}

	[Fact]
	public void HellResultKeepsThePrivateRankingAndThePassFromTheStoreSkipsPopups()
	{
		// Results of 50 then 30 keep 50 as the best and put 50, 30, 0 at the head of the private
		// ranking.
		GameManager.instance.CurrentHellWaveMaxKill = 50;
		TestGame.Open("ResultHell");
		GameManager.instance.CurrentHellWaveMaxKill = 30;
		TestGame.Open("ResultHell");
		Assert.Equal(50, GameManager.instance.HellWaveMaxKill);
		Assert.Equal(new[] { 50, 30, 0 }, PlayerPrefsX.GetIntArray("PrivateAllRank")[0..3]);

		// A trip to the store and back returns to ResultHell with its script enabled, and the
		// ranking still holds 100 entries.
		TestGame.Tap("Store");
		Engine.Step();
		Assert.Equal("store", Engine.SceneName);
		TestGame.Tap("Quit");
		Engine.Step(2);
		Assert.Equal("ResultHell", Engine.SceneName);
		Assert.True(TestGame.Script<HellResultScript>("Result").enabled);
		Assert.Equal(100, PlayerPrefsX.GetIntArray("PrivateAllRank").Length);
	}

	[Fact]
	public void FailedRoundNoticeAddsTheKillsAndGoesToTheStore()
	{
		// The 60 kills are set before loading; the notice shows M1911 at weapon level 2 with
		// damage 12 and 30 rounds.
		ZombieManagerScript.ResultGameData.iCountZombieKill = 60;
		TestGame.Open("FailedLevelUp");
		Assert.Equal("M1911", TestGame.Text("Text_WeaponName"));
		Assert.Equal("2", TestGame.Text("Text_NumWeaponLv"));
		Assert.Equal("12", TestGame.Text("Text_NumDamage"));
		Assert.Equal("30", TestGame.Text("Text_NumCartridge"));
		// OK lands on the store with Revenge shown, the failed-round path.
		TestGame.Tap("UI_popup_ok");
		Assert.Equal("store", Engine.SceneName);
		Assert.True(TestGame.Shown("Revenge"));
	}

	[Fact]
	public void ObjectiveHelperErasesSetsTheStageAndMarksGroups()
	{
		GameManager.instance.Gp = 500;
		// The helper layout comes from the test output folder; loading it zeroes Gp, sets set 2
		// stage 7, marks set index 1 group 1 done and leaves group 0 undone.
		Engine.LoadScene(Path.Combine(AppContext.BaseDirectory, "ObjectiveHelper.layout"));
		Assert.Equal(0, GameManager.instance.Gp);
		Assert.Equal(2, GameManager.instance.Set);
		Assert.Equal(7, GameManager.instance.Stage);
		Assert.True(((ObjectiveData)GameManager.instance.GetArrayObjective(1, 1)[0]).Success);
		Assert.False(((ObjectiveData)GameManager.instance.GetArrayObjective(1, 0)[0]).Success);
	}
}
