/*
 * Drives the menu through the test engine. Each test sets up a known state through TestGame, feeds
 * taps, drags and the back key through Engine, and steps frames. It then checks the camera's x,
 * shown texts, logged calls and the scene name. The first page puts the camera at FIRST_X, and
 * each page to the right adds GameSetting.SCREEN_WIDTH. xUnit calls Dispose after every test, so
 * any test fails if a script threw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The start and the menu: first and later visits, paging, guns, buttons, the back key.
/// </summary>
public class MenuTests : System.IDisposable
{
	/// <summary>No script threw along the way.</summary>
	public void Dispose() { TestGame.NoErrors(); }

	private const float FIRST_X = 240f;

	/// <summary>A swipe held a second before and after it moves, too slow for a flick.</summary>
	private static void SlowDrag(float fDeltaX)
	{
		// (267, 160) is the middle of the stub's 534 by 320 screen; deltaPosition stays zero in
		// every phase.
		Vector2 vStart = new Vector2(267f, 160f);
		Engine.SetTouch(vStart, TouchPhase.Began, new Vector2(0f, 0f));
		Engine.Step(60);
		Engine.SetTouch(vStart + new Vector2(fDeltaX, 0f), TouchPhase.Moved, new Vector2(0f, 0f));
		Engine.Step(60);
		Engine.SetTouch(vStart + new Vector2(fDeltaX, 0f), TouchPhase.Ended, new Vector2(0f, 0f));
		// The 30 frames after release let the camera settle on a page before the caller reads its
		// x.
		Engine.Step(30);
	}

	private static float CameraX() { return Camera.main.transform.position.x; }

	[Fact]
	public void StartOpensTheMenuWithBillingReady()
	{
		TestGame.Start();
		Assert.Equal("Select", Engine.SceneName);
		Assert.True(GameSetting.instance.CAN_ITEM);
	}

	[Fact]
	public void FirstVisitGlidesThenShowsDailyQuestAndNotices()
	{
		TestGame.Fresh();
		GameManager.instance.GetGunData("AK-47").Purchase = true;
		Engine.LoadScene("Loading");
		Engine.Step(3);
		// Three frames after loading, the camera still sits more than five pages right of FIRST_X,
		// from where it glides back.
		Assert.True(CameraX() > FIRST_X + GameSetting.SCREEN_WIDTH * 5);
		Assert.True(TestGame.Logged("NotificationObjective"));
		Assert.True(TestGame.Logged("NotificationAchievement"));
		Assert.False(TestGame.Shown("Text_Quest1"));

		// 120 more frames end the glide exactly on the first page, and only then does the quest
		// text appear, counting 0 of 300.
		Engine.Step(120);
		Assert.Equal(FIRST_X, CameraX());
		Assert.StartsWith("Kill zombies today: 0 / 300", TestGame.Text("Text_Quest1"));
		Assert.True(Engine.Tap("UI_popup_ok"));
		Assert.True(TestGame.Script<SelectManagerScript>("SelectCamera").enabled);
	}

	[Fact]
	public void LaterVisitKeepsThePage()
	{
		TestGame.Menu();
		// Drag(-300) flips one page right, to FIRST_X + SCREEN_WIDTH, and reloading Select keeps
		// that page.
		Engine.Drag(-300);
		Engine.Step(30);
		Engine.LoadScene("Select");
		Engine.Step(30);
		Assert.Equal(FIRST_X + GameSetting.SCREEN_WIDTH, CameraX());
		Assert.True(TestGame.Script<SelectManagerScript>("SelectCamera").enabled);
	}

	[Fact]
	public void PagesFlipByFlickOrLongDragAndSpringBackOtherwise()
	{
		TestGame.Menu();
		// Engine.Drag counts as a flick, so even 100 units flips a page; a slow drag of 100
		// springs back, while a slow 300 is long enough to return to the first page.
		Engine.Drag(-100);
		Engine.Step(30);
		Assert.Equal(FIRST_X + GameSetting.SCREEN_WIDTH, CameraX());

		SlowDrag(100f);
		Assert.Equal(FIRST_X + GameSetting.SCREEN_WIDTH, CameraX());
		SlowDrag(300f);
		Assert.Equal(FIRST_X, CameraX());
	}

	[Fact]
	public void HellGateShortcutGlidesToTheLastPage()
	{
		TestGame.Menu();
		// Within 60 frames the camera reaches LAST_POSITION.x; the Play message finding no
		// receiver on UpdateNotice is expected.
		Assert.True(Engine.Tap("btnMoveHellGate"));
		Engine.Step(60);
		Assert.Equal(SelectManagerScript.LAST_POSITION.x, CameraX());
		Assert.True(TestGame.Logged("SendMessage Play has no receiver! (UpdateNotice)"));
	}

	[Theory]
	[InlineData("AN-94", "Win this gun in the lottery!")]
	[InlineData("AK-47", "Clear the boss of set 1 to open this set.")]
	[InlineData("MP5", "Complete the Expert objectives to unlock this gun.")]
	public void LockedGunShowsWhyInTheMessageBox(string strGun, string strMessage)
	{
		TestGame.Menu();
		Engine.Drag(-300);
		Engine.Step(30);
		// AN-94 and MP5 are reached one page right; AK-47 needs a second drag.
		if (strGun == "AK-47") { Engine.Drag(-300); Engine.Step(30); }
		Assert.True(Engine.Tap(strGun));
		Assert.Equal(strMessage, TestGame.Text("Text_Message"));
		Assert.True(TestGame.Shown("UI_popup_ok"));
		Assert.True(Engine.Tap("UI_popup_ok"));
		Assert.False(TestGame.Shown("Text_Message"));
		Assert.True(TestGame.Logged("SendMessage SetPopUp has no receiver! (ControlBar)"));
	}

	[Fact]
	public void OpenGunHandsOffToItsInformation()
	{
		TestGame.Menu();
		Engine.Drag(-300);
		Engine.Step(30);
		// Tapping M1911 makes it the current gun on set 1 and disables the camera script.
		Assert.True(Engine.Tap("M1911"));
		Assert.Equal("M1911", GameManager.instance.strGun);
		Assert.Equal(1, GameManager.instance.Set);
		Assert.True(TestGame.Logged("SendMessage OnStart has no receiver! (GunInfoPopUp)"));
		Assert.False(TestGame.Script<SelectManagerScript>("SelectCamera").enabled);
	}

	[Fact]
	public void MenuButtonsDoTheirJobs()
	{
		TestGame.Menu();
		Assert.True(Engine.Tap("btnHellGate"));
		Assert.Equal(Language.Get("popup_limithellgate"), TestGame.Text("Text_Message"));
		Assert.True(Engine.Tap("UI_popup_ok"));

		Assert.True(Engine.Tap("title_sound_off"));
		Assert.False(GameManager.instance.SoundOnOFF);
		Assert.True(TestGame.Shown("title_sound_off"));
		Assert.True(Engine.Tap("Rate"));
		Assert.True(Engine.Tap("title_FeedBack"));
		Assert.True(Engine.Tap("Like"));
		Assert.True(TestGame.Logged("askForReviewNow"));
		Assert.True(TestGame.Logged("showEmailComposer"));
		Assert.True(TestGame.Logged("showWebView"));

		Assert.True(Engine.Tap("title_store"));
		Engine.Step(2);
		Assert.Equal("store", Engine.SceneName);
	}

	[Fact]
	public void BackKeyAsksAndYesQuits()
	{
		TestGame.Menu();
		// A key lasts one frame in the stub Input, so Escape is set again before the second Step.
		Engine.SetKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(TestGame.Logged("showAlert Quit"));
		Assert.True(EtceteraAndroid.PressAlertButton("No"));
		Assert.False(Engine.HasQuit);
		Engine.SetKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(EtceteraAndroid.PressAlertButton("Yes"));
		Assert.True(Engine.HasQuit);
	}
}
