using UnityEngine;
using Xunit;

/// <summary>
/// The lottery, its result, and the achievements list, opened from the menu.
/// </summary>
public class PopUpTests : System.IDisposable
{
	/// <summary>No script threw along the way.</summary>
	public void Dispose() { TestGame.NoErrors(); }

	private static void MenuWithGp(int iGp)
	{
		TestGame.Menu();
		GameManager.instance.Gp = iGp;
	}

	[Fact]
	public void DrawTakesGpAndGrantsThePrizeShown()
	{
		MenuWithGp(10000);
		TestGame.Tap("title_Gacha");
		TestGame.Tap("Buy");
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
		MenuWithGp(9899);
		TestGame.Tap("title_Gacha");
		TestGame.Tap("Buy");
		Assert.Equal(9899, GameManager.instance.Gp);
		Assert.NotNull(GameObject.Find("StorePopup_Gp(Clone)"));
		Assert.False(TestGame.Shown("Buy"));
	}

	[Fact]
	public void ClosingTheResultLetsTheLotteryDrawAgain()
	{
		MenuWithGp(19800);
		TestGame.Tap("title_Gacha");
		TestGame.Tap("Buy");
		Engine.Step(100);
		TestGame.Tap("Gacha_button3");
		Assert.Null(GameObject.Find("Gachapon_result(Clone)"));
		TestGame.Tap("Buy");
		Assert.Equal(0, GameManager.instance.Gp);
	}

	[Fact]
	public void AchievementsListCountsTheClearedOnes()
	{
		MenuWithGp(0);
		GameManager.instance.GetAchieveData(ACHIEVEMENT_TYPE.ACHIEVEMENT_TOTALKILL)[0].Clear();
		GameManager.instance.GetAchieveData(ACHIEVEMENT_TYPE.ACHIEVEMENT_SRANK)[4].Clear();
		TestGame.Tap("title_achievements");
		Assert.Equal("2 / 50", TestGame.Text("Text_NumAchievements"));
		Assert.Equal(100, System.Linq.Enumerable.Count(System.Linq.Enumerable.Cast<Transform>(GameObject.Find("AllElement").transform)));
		TestGame.Tap("UI_popup_quit");
		Assert.Null(GameObject.Find("Achievementspopup(Clone)"));
	}
}
