/*
 * Checks GameManager and GameSetting rules directly, without driving a screen: levels by
 * experience, item level chains, billing grants, objective groups and medals, daily resets and
 * post bonuses, score thresholds, scene routing and the hell gate. Each test starts from a fresh
 * install and sets only what it needs, either through singleton fields or through PlayerPrefs keys
 * such as a gun's grade for a stage, which the rules read back.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the screens rest on: levels, item levels, purchases, objectives and medals, the
/// daily counts and post bonus, trophies, scene routing and the hell gate.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// xUnit builds one instance per test, so this reset runs before every test; unlike
	/// TestGame.Start it loads no scene.
	/// </summary>
	public RuleTests() { TestGame.Fresh(); }

	[Fact]
	public void LevelTableReachesHellGateLevelAtItsExperience()
	{
		GameManager gm = GameManager.instance;
		// Level 8 begins exactly at HELLGATE_MINLEVEL_EXP and one point less is still level 7.
		Assert.Equal(8, gm.GetLevel(GameSetting.HELLGATE_MINLEVEL_EXP).iId);
		Assert.Equal(7, gm.GetLevel(GameSetting.HELLGATE_MINLEVEL_EXP - 1).iId);
		Assert.Equal(0, gm.GetLevel(0).iId);
		// LevelRate(3000) gives 0.5 within three decimals and LevelRate(5000000) gives exactly 1.
		Assert.Equal(0.5f, gm.LevelRate(3000), 3);
		Assert.Equal(1f, gm.LevelRate(5000000));
	}

	[Fact]
	public void LevelUpItemShowsNextLevelUntilTheTopIsBought()
	{
		GameManager gm = GameManager.instance;
		// With nothing bought in group 3, the next level after item 0 is item 1, with rate 0 and
		// not max.
		SItem sNext = gm.GetLevelUpItem(gm.GetItem(3, 0));
		Assert.Equal(1, sNext.iId);
		Assert.Equal(0f, GameSetting.instance.GetItemRate(sNext));
		Assert.False(GameSetting.instance.IsMaxLevel(sNext));

		// Once levels 1 to MAXITEM_LEVELUP_GPPLUS are bought, GetLevelUpItem returns the top item,
		// which is max level with rate 0.3.
		for (int i = 1; i <= GameSetting.MAXITEM_LEVELUP_GPPLUS; i++) gm.GetItem(3, i).Purchased = true;
		SItem sTop = gm.GetLevelUpItem(gm.GetItem(3, 0));
		Assert.Equal(GameSetting.MAXITEM_LEVELUP_GPPLUS, sTop.iId);
		Assert.True(GameSetting.instance.IsMaxLevel(sTop));
		Assert.Equal(0.3f, GameSetting.instance.GetItemRate(sTop), 3);
		// For group 0 the same object comes back, so no level chain applies there.
		Assert.Same(gm.GetItem(0, 0), gm.GetLevelUpItem(gm.GetItem(0, 0)));
	}

	[Fact]
	public void BoughtProductIsGrantedOnlyWhenBillingAnswersPaid()
	{
		// Start makes billing ready; while billing answers unpaid, PurchaseItem still returns true
		// but grants neither Gp nor the item.
		TestGame.Start();
		GameManager gm = GameManager.instance;
		Assert.True(GameSetting.instance.PurchaseItem("item_8_1"));
		Assert.Equal(0, gm.Gp);
		Assert.False(gm.GetItem(0, 0).Purchased);

		IABAndroid.AnswerPaid(true);
		GameSetting.instance.PurchaseItem("item_8_1");
		GameSetting.instance.PurchaseItem("item_6_2");
		GameSetting.instance.PurchaseItem("item_0_0");
		// After the three paid purchases the totals are 10000 Gp and 50 bullet time, and item 0,0
		// is both bought and equipped.
		Assert.Equal(10000, gm.Gp);
		Assert.Equal(50, gm.BlitTime);
		Assert.True(gm.GetItem(0, 0).Purchased);
		Assert.True(gm.GetItem(0, 0).Equip);
	}

	[Fact]
	public void PurchaseIsNotStartedBeforeBillingIsReady()
	{
		IABAndroid.AnswerPaid(true);
		// Without Start, even a paid answer gives false and no purchaseProduct line is logged.
		Assert.False(GameSetting.instance.PurchaseItem("item_8_1"));
		Assert.False(TestGame.Logged("purchaseProduct"));
	}

	[Fact]
	public void ObjectivesComeBySetAndGroupAndMedalIsAwardedOnce()
	{
		GameManager gm = GameManager.instance;
		// Index -1 returns all four objectives of set 0; group 2 holds one, of kind 8.
		Assert.Equal(4, gm.GetArrayObjective(0, -1).Count);
		Assert.Single(gm.GetArrayObjective(0, 2));
		Assert.Equal(8, ((ObjectiveData)gm.GetArrayObjective(0, 2)[0]).iKind);
		Assert.Equal(4, gm.TotalObjective()[0].Count);
		Assert.Equal(0, gm.GetCurrentGroupNum(0));

		((ObjectiveData)gm.GetArrayObjective(0, 0)[0]).Success = true;
		// One success in group 0 moves the current group to 1; completing the whole set moves it
		// to 3.
		Assert.Equal(1, gm.GetCurrentGroupNum(0));
		TestGame.CompleteSet(0);
		Assert.Equal(3, gm.GetCurrentGroupNum(0));
		// The first HasMedal call after completion returns false and the next returns true, so the
		// first call records the medal, and InitMedal keeps it.
		Assert.False(gm.HasMedal(0, 3));
		Assert.True(gm.HasMedal(0, 3));
		gm.InitMedal();
		Assert.True(gm.HasMedal(0, 3));
	}

	[Fact]
	public void DifficultyGunOpensWithItsGroupAndSetsOpenWithBosses()
	{
		GameManager gm = GameManager.instance;
		// MP5 counts as complete only after every objective in set 0 group 2 succeeds.
		Assert.False(gm.CompleteLevel(gm.GetGunData("MP5")));
		foreach (ObjectiveData objData in gm.GetArrayObjective(0, 2)) objData.Success = true;
		Assert.True(gm.CompleteLevel(gm.GetGunData("MP5")));

		Assert.Equal(1, gm.PurchaseSet);
		// An A grade stored under GradeM1911_10 gives one boss clear in set 1 and raises
		// PurchaseSet from 1 to 2.
		PlayerPrefs.SetInt("GradeM1911_10", (int)GRADE.GRADE_A);
		Assert.Equal(1, gm.GetSetBossClearCount(1));
		Assert.Equal(2, gm.PurchaseSet);
	}

	[Fact]
	public void DailyCountsStartAgainOnANewDay()
	{
		GameManager gm = GameManager.instance;
		gm.DailyQuestDayCheck();
		gm.TodayTotalKill = 500;
		gm.BeforTodayTotalKill = 300;
		// The first check stamps today, so a second check the same day keeps 500; moving the
		// stored yyyyMMdd day back one day makes the next check zero both counts.
		gm.DailyQuestDayCheck();
		Assert.Equal(500, gm.TodayTotalKill);

		PlayerPrefs.SetString("DailyQuestDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
		gm.DailyQuestDayCheck();
		Assert.Equal(0, gm.TodayTotalKill);
		Assert.Equal(0, gm.BeforTodayTotalKill);
	}

	[Fact]
	public void PostBonusIsPaidUpToTheDailyLimit()
	{
		GameManager gm = GameManager.instance;
		// Each post below MAX_DAILYFACEBOOK_BONUS pays and leaves the flag false; at the limit the
		// flag turns true, the extra post pays nothing, and the Twitter flag stays separate.
		for (int i = 0; i < GameSetting.MAX_DAILYFACEBOOK_BONUS; i++)
		{
			Assert.False(gm.HasFacebookDayBonus);
			gm.CompleteFaceBookFeed();
		}
		Assert.True(gm.HasFacebookDayBonus);
		gm.CompleteFaceBookFeed();
		Assert.Equal(GameSetting.MAX_DAILYFACEBOOK_BONUS * gm.GetFaceBookBonus(), gm.Gp);
		Assert.False(gm.HasTwitterDayBonus);
	}

	[Fact]
	public void TrophyAndScoreNamesUseStrictThresholds()
	{
		GameSetting gs = GameSetting.instance;
		// Thresholds are strict: 3000 gives index -1 and an empty name, 3001 gives index 0 named
		// 3K, and 100001 gives index 9 named 100K.
		Assert.Equal(-1, gs.GetScoreThropy(3000));
		Assert.Equal(0, gs.GetScoreThropy(3001));
		Assert.Equal(9, gs.GetScoreThropy(100001));
		Assert.Equal(string.Empty, gs.GetScoreName(3000));
		Assert.Equal("3K", gs.GetScoreName(3001));
		Assert.Equal("100K", gs.GetScoreName(100001));
		Assert.Equal(GameSetting.MAXTHROPY, gs.TrophyData.Length);
	}

	/// <summary>
	/// In set 1, stages 9 and 20 route to the shield and boss guide scenes; set 1 stage 11 and set
	/// 2 stage 10 go straight to the game scene.
	/// </summary>
	[Theory]
	[InlineData(1, 9, GameSetting.S_POPUP_SHIELDGUIDE)]
	[InlineData(1, 20, GameSetting.S_POPUP_BOSSGUIDE)]
	[InlineData(1, 11, GameSetting.S_GAME)]
	[InlineData(2, 10, GameSetting.S_GAME)]
	public void GameSceneRoutesGuidesOfTheFirstSet(int iSet, int iStage, string strScene)
	{
		GameManager.instance.Set = iSet;
		GameManager.instance.Stage = iStage;
		Assert.Equal(strScene, GameSetting.instance.SCENE_GAME);
	}

	[Fact]
	public void HellGateOpensWithABossClearOrTheLevel()
	{
		// A fresh game has neither condition; HELLGATE_MINLEVEL_EXP alone opens the gate, and with
		// exp back at 0 an S grade under GradeAK-47_30 alone opens it too.
		Assert.False(GameSetting.instance.CanHellGate());
		GameManager.instance.UserExp = GameSetting.HELLGATE_MINLEVEL_EXP;
		Assert.True(GameSetting.instance.CanHellGate());
		GameManager.instance.UserExp = 0;
		PlayerPrefs.SetInt("GradeAK-47_30", (int)GRADE.GRADE_S);
		Assert.True(GameSetting.instance.CanHellGate());
	}

	[Fact]
	public void HellBonusAndGunCollectFollowTheirTables()
	{
		GameManager gm = GameManager.instance;
		// The bonus is 0 for 99 and 1000 for 499; ReportGunCollect gives 4 for the first report of
		// 5, 0 when 5 is reported again, and 7 for 7.
		Assert.Equal(0, gm.HellClearBonusGp(99));
		Assert.Equal(1000, gm.HellClearBonusGp(499));
		Assert.Equal(4, gm.ReportGunCollect(5));
		Assert.Equal(0, gm.ReportGunCollect(5));
		Assert.Equal(7, gm.ReportGunCollect(7));
	}
}
