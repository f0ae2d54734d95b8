/*
 * Drives the lottery and achievements popups from the menu with taps and frame steps, then checks
 * Gp, prizes, labels and which popup objects exist. Each test builds its own fresh game through
 * TestGame.Menu, and Dispose fails the test if any logged line starts with Exception.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The lottery, its result, and the achievements list, opened from the menu.
/// </summary>
public class PopUpTests : System.IDisposable
{
	/// <summary>No script threw along the way.</summary>
	public void Dispose() { TestGame.NoErrors(); }

	/// <summary>Opens the lottery from the menu with that much Gp and presses its draw button.</summary>
	private static void DrawFromTheMenu(int iGp)
	{
		TestGame.Menu();
		// Gp is set after Menu because Menu begins with TestGame.Fresh, which clears PlayerPrefs
		// and the static singletons.
		GameManager.instance.Gp = iGp;
		TestGame.Tap("title_Gacha");
		TestGame.Tap("Buy");
	}

	[Fact]
	public void DrawTakesGpAndGrantsThePrizeShown()
	{
		DrawFromTheMenu(10000);
		// 10000 falling to 100 means one draw costs 9900; the result popup is absent right after
		// the tap and appears within 100 frames.
		Assert.Equal(100, GameManager.instance.Gp);
		Assert.Null(GameObject.Find("Gachapon_result(Clone)"));
		Engine.Step(100);
		Assert.NotNull(GameObject.Find("Gachapon_result(Clone)"));
		Assert.True(GameManager.instance.BlitTime + GameManager.instance.Grenade >= 5);
		Assert.Matches("^(Bullet Time|Grenade) x[0-9]+$", TestGame.Text("Text_Benefit"));
	}

	[Fact]
	public void DrawShortOfGpOpensTheGpPopup()
	{
		DrawFromTheMenu(9899);
		// 9899 is one Gp short of the 9900 cost, so nothing is taken, the Gp popup opens and Buy
		// is hidden.
		Assert.Equal(9899, GameManager.instance.Gp);
		Assert.NotNull(GameObject.Find("StorePopup_Gp(Clone)"));
		Assert.False(TestGame.Shown("Buy"));
	}

	[Fact]
	public void ClosingTheResultLetsTheLotteryDrawAgain()
	{
		// 19800 pays exactly two 9900 draws, so Gp reaching 0 shows the second Buy worked after
		// Gacha_button3 closed the result.
		DrawFromTheMenu(19800);
		Engine.Step(100);
		TestGame.Tap("Gacha_button3");
		Assert.Null(GameObject.Find("Gachapon_result(Clone)"));
		TestGame.Tap("Buy");
		Assert.Equal(0, GameManager.instance.Gp);
	}

	[Fact]
	public void AchievementsListCountsTheClearedOnes()
	{
		TestGame.Menu();
		// Two cleared entries from different kinds give the counter 2 of 50, while AllElement
		// holds 100 direct children, twice the counter's total.
		GameManager.instance.GetAchieveData(ACHIEVEMENT_TYPE.ACHIEVEMENT_TOTALKILL)[0].Clear();
		GameManager.instance.GetAchieveData(ACHIEVEMENT_TYPE.ACHIEVEMENT_SRANK)[4].Clear();
		TestGame.Tap("title_achievements");
		Assert.Equal("2 / 50", TestGame.Text("Text_NumAchievements"));
		Assert.Equal(100, System.Linq.Enumerable.Count(System.Linq.Enumerable.Cast<Transform>(GameObject.Find("AllElement").transform)));
		TestGame.Tap("UI_popup_quit");
		Assert.Null(GameObject.Find("Achievementspopup(Clone)"));
	}
}
