/*
 * Holds the game's global configuration and a few persistent flags behind a lazily built
 * singleton. The instance getter creates the object and picks per-store URLs, the package name, ad
 * IDs and resource paths from parallel arrays, using the fixed category. It then sets the
 * reference screen width for the platform and parses the achievement XML named by that category
 * into leaderboard and achievement ID fields. Flags live in PlayerPrefs or EncryptedPlayerPrefs
 * under fixed keys, so they survive restarts and every caller shares them. Other helpers map item
 * data to icons and labels, map scores to trophy tiers, and drive fades, ads and scene loads.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Pairs a PlayerPrefs key with a count; only the key decides the cleared state, which Clear stores
/// as 1 and IsClear reads back with a default of 0, so a key never written reads as not cleared.
/// </summary>
public struct SCOUNT {
	public string	strId;
	public int		iCount;
	public SCOUNT( string sId, int iNum ) {
		strId = sId;
		iCount = iNum;
	}

	public void Clear() {
		PlayerPrefs.SetInt( strId, 1 );
	}

	public bool IsClear() {
		int iPrefsTem = PlayerPrefs.GetInt( strId, 0 );
		// Any positive stored value counts as cleared, not just the 1 that Clear writes.
		if ( iPrefsTem > 0 ) return true;

		return false;
	}
}


public class GameSetting
{
	/// <summary>
	/// Gates PurchaseItem; it starts false, so no purchase is started until some caller sets
	/// CAN_ITEM.
	/// </summary>
	private bool m_bCanItem = false;
	public	bool CAN_ITEM {
		get { return m_bCanItem; }
		set { m_bCanItem = value; }
	}

	public bool OBJECTIVE_CLEAR;

	public const int FPS = 60;

	public 	const string FACEBOOK_INIT = "YOUR_FACEBOOK_APP_ID";
	public 	const string FACEBOOK_LINK = "http://www.game-page.example/iGun-Zombie";
	public 	const string FACEBOOK_IMAGE = "http://images.example/n80.png";
	/// <summary>
	/// Fixed category whose integer value indexes every per-store array in SetCategory.
	/// </summary>
	public 	const CATEGORY eCategory = CATEGORY.ANDROID_PREMIUM;
	
	/// <summary>
	/// These defaults are replaced by SetCategory when the singleton is built.
	/// </summary>
	public string	GAMEURL = "http://link.example/game";
	public string	VERSIONURL = "http://versions.example/iphoneversion.php";
	public string	PACKAGENAME = "com.exampletwo.igunzombiePremium";
	
	public 	const string FACEBOOK_LIKE = "http://m.game-page.example/iGun-Zombie";
	public 	const string ITUNES_REVIEW_URL = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID";
	public 	string	FACEBOOK_MENT = " in the iGunZombie";
	
	public 	const int MAXVIEW_BOMB = 999;
	public 	const int MAXVIEW_BLITTIME = 999;
	public 	const int MAXVIEW_GP = 9999999;
	public 	const int MAXCOMBO_GPCOUNT = 50;
	public 	const int MAXTHROPY = 10;
	
	public 	const float FADE_TIME = 0.3f;
	
	public 	const int MAX_BERSERK = 3;
	
	public	const int HELLGATE_MINLEVEL_EXP = 700000;
	public	const int HELLGATE_SET = 6;
	
	public	const string GACHA_GUNNAME = "AN-94";
	
	public 	const int OFF_BUTTON = 0;
	public 	const int ON_BUTTON = 1;
	
	public 	const float SCROLL_MOVETIME = 0.15f;
	public 	const float MAX_MOVEVALUE = 6f;
	
	public 	const string MISSION_EXPERT = "popup_text05";
	public 	const string MISSION_NIGHTMARE = "popup_text06";
	public 	const int MAX_SET = 5;
	public 	const int MAX_GAMESTAGE = 30;
	/// <summary>
	/// Stage numbering: the tutorial is 0, regular stages run from 1 to MAX_GAMESTAGE, and the two
	/// hell modes take 31 and 32, so they never collide with a regular stage.
	/// </summary>
	public 	const int TUTORIAL_GAMESTAGE = 0;
	public 	const int HELLWAVE_GAMESTAGE = MAX_GAMESTAGE+1;
	public 	const int HELLGATE_GAMESTAGE = MAX_GAMESTAGE+2;
	/// <summary>
	/// Marks no selection; -1 lies outside every valid index.
	/// </summary>
	public 	const int NON_SELECT = -1;
	
	public 	const int MAX_DAILYFACEBOOK_BONUS = 3;
	public 	const int MAX_DAILYTWITTER_BONUS = 3;

	public 	const int BOSS_STAGE = 10;
	
	public 	const string S_SELECT = "Select";
	public 	const string S_MISSION = "mission";
	public 	const string S_RESULT = "Result";
	public 	const string S_HELLRESULT = "ResultHell";
	public 	const string S_RESULTHELLAGATE = "ResultHellGate";
	public 	const string S_GAME = "Game1";
	public 	const string S_STORE = "store";
	public 	const string S_POPUP_BOSSGUIDE = "PopUpBossGuide";
	public 	const string S_POPUP_SHIELDGUIDE = "PopUpShieldZombieGuide";
	public 	const string S_POPUP_OBJECTIVE = "PopUpObjective";
	public 	const string S_POPUP_HELLGATEINTRO = "PopUpHellGateIntro";
	public 	string S_PRESCENE;
	/// <summary>
	/// Starts as the game scene until a caller chooses another target.
	/// </summary>
	public 	string S_NEXTSCENE = S_GAME;
	
	public 	const string P_LEVEL = "Level";
	public 	const string P_DAILY ="Daily";
	
	public 	const float SMALLITEM_INTERVAL = 30f;
	
	/// <summary>
	/// Prefix for icon resources; ItemIconTex appends the item type and, for small icons, "Small".
	/// </summary>
	public 	const string ITEM_ADDRESS = "Textures/Items/Ui_storeitem_";
	/// <summary>
	/// Level caps checked by IsMaxLevel: 10 for types 4 and 5, and 3 for types 9 and 3.
	/// </summary>
	public 	const int MAXITEM_LEVELUP = 10;
	public 	const int MAXITEM_LEVELUP_RATEOF_FIRE = 3;
	public 	const int MAXITEM_LEVELUP_GPPLUS = 3;
	
	/// <summary>
	/// Resource paths filled by SetCategory; LoadScript reads STR_ACHIEVEMENT.
	/// </summary>
	public 	string STR_ACHIEVEMENT = string.Empty;
	public 	string STR_ITEMDATA = string.Empty;
	
	public	const int	MAX_DIFICULTY = 4;
	public 	string ADMOB_ID = "YOUR_ADMOB_ID";
	public 	string FLURRY_ID = "YOUR_FLURRY_ID";
	public 	string STR_TWITTEERADD = "Google Play FPS Game #IGUNZOMBIE";
	
	public	const float SHOWBANNER = 1.0f;
	
	/// <summary>
	/// Opaque black and transparent black; FadeIn runs from START to END, and NextLevel fades back
	/// to START.
	/// </summary>
	public	Color	FADE_START = new Color(0f, 0f, 0f, 1f);
	public	Color	FADE_END = new Color(0f, 0f, 0f, 0f);

	public	Color	OK_COLOR = new Color(0.54f, 1f, 0.011f, 1f);
	public	Color	NO_COLOR = new Color(0.862f, 0.862f, 0.862f, 0.35f);
	
	public	Color	OK_OBJECTIVE = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public	Color	NO_OBJECTIVE = new Color(0.2148f, 0.2148f, 0.2148f, 0.5f);
	
	/// <summary>
	/// PlayerPrefs keys used with CanIndicate and SetIndicate.
	/// </summary>
	public const string 	INDICATE_STAT = "INDICATE_STAT";
	public const string 	INDICATE_OBJECTIVE = "INDICATE_OBJECTIVE";
	public const string 	INDICATE_STORE = "INDICATE_STORE";
	public const string 	INDICATE_FACEBOOKLIKE = "INDICATE_FACEBOOKLIKE";
	public const string 	INDICATE_GUN_INFO = "INDICATE_GUN_";
	public const string 	INDICATE_TROPHY = "INDICATE_TROPHY";
	public const string 	INDICATE_GACHAGUN = "INDICATE_GACHAGUN";
	public const string 	INDICATE_DAILYQUEST = "INDICATE_DAILYQUEST";
	public const float SMALLITEM_INDICATE = 10f;
	
	public float	HELLGATE_ADDSPEED = 1f;
	public float	HELLGATE_INPUTMOVE = 1f;
	
	/// <summary>
	/// Four entries each, one per difficulty up to MAX_DIFICULTY.
	/// </summary>
	public 	string	[]DIFFICULTY_STRING = {"select_difficulty1", "select_difficulty2", "select_difficulty3", "select_difficulty4"};
	public	Color	[]DIFFICULTY_COLOR = {new Color( 0.062745098039f% 1, 0.466666666667f% 1, 0.462745098039f% 1, 0.5f), new Color(0.5019608f% 1, 0.4705882f% 1, 0, 0.5f), new Color(0.5019608f% 1, 0.2509804f% 1, 0, 0.5f), new Color(0.5019608f% 1, 0, 0, 0.5f)};
	
	/// <summary>
	/// Three entries each, matching MAX_BERSERK.
	/// </summary>
	public float	[]BERSERK_DAMAGE = {0.5f, 1f, 1.5f};
	public float	[]BERSERK_RATE = {0.1f, 0.2f, 0.3f};
	public float	[]BERSERK_DEFENSE = {0.7f, 0.39999998f, 0.100000024f};
	public float	[]BERSERK_SCORE = {0.2f, 0.4f, 0.6f};


	public	const float ANDROID_ADFREE = 6.0f;
	
	#region .. [AchievementScript] ..
	/// <summary>
	/// Leaderboard IDs start empty and are filled by LoadScript from the XML; a tag absent from the
	/// file leaves its field empty.
	/// </summary>
	public	string	LEADERBOARD_HELLMAXKILL = string.Empty;
	public	string	LEADERBOARD_TOTALKILL = string.Empty;
	public	string	LEADERBOARD_HEADSHOTCOMBO = string.Empty;
	public	string	LEADERBOARD_PLAYCOUNT = string.Empty;
	public	string	LEADERBOARD_GP = string.Empty;
	public	string	LEADERBOARD_BOSSKILL = string.Empty;
	public	string	LEADERBOARD_MEDAL = string.Empty;
	public	string	LEADERBOARD_GUNUNLOCK = string.Empty;
	public	string	LEADERBOARD_GUNFULLUP = string.Empty;
	public	string	LEADERBOARD_SRANK = string.Empty;
	public 	string	LEADERBOARD_FACEBOOKFEED = string.Empty;
	public 	string	LEADERBOARD_TWITTERFEED = string.Empty;
	
	/// <summary>
	/// Five slots, one per set; LoadScript fills them from child tags 0 to MAX_SET-1.
	/// </summary>
	public	string []LEADERBOARD_SETTOTALKILL	= {	string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};

	public	string	LEADERBOARD_HELLTOTALKILL = string.Empty;
	public	string	LEADERBOARD_HELLGATESCORE = string.Empty;
	
	/// <summary>
	/// Array sizes bound how many numbered child tags LoadScript accepts; a child numbered at or
	/// beyond the size is ignored, so adding entries to the XML needs a larger array here.
	/// </summary>
	public	string []ACHIEVEMENT_TOTALKILL		= new string[7];
	public	string []ACHIEVEMENT_HEADSHOT		= new string[6];
	public	string []ACHIEVEMENT_HEADSHOTCOMBO	= new string[10];
	public	string []ACHIEVEMENT_HELLWAVEKILL	= new string[12];

	/// <summary>
	/// LoadScript fills this one with a loop bounded by MAX_SET, so its size must stay at least
	/// MAX_SET.
	/// </summary>
	public	string []ACHIEVEMENT_SRANK			= new string[5];

	public	string []ACHIEVEMENT_GUNCOLLECT		= new string[4];
	public	string []ACHIEVEMENT_GUNMASTER		= new string[6];
	#endregion

	/// <summary>
	/// In set 1, stage 9 routes through the shield zombie guide, and stages 10, 20 and 30 route
	/// through the boss guide popup; every other case goes straight to the game scene. Example: set
	/// 1 stage 20 returns "PopUpBossGuide", while set 2 stage 20 returns "Game1".
	/// </summary>
	public 	string SCENE_GAME 	{
		get 
		{
			if(GameManager.instance.Set == 1)
				{
				if(GameManager.instance.Stage == 9)
					return S_POPUP_SHIELDGUIDE;
				else if(GameManager.instance.Stage == BOSS_STAGE || GameManager.instance.Stage == 20 || GameManager.instance.Stage == MAX_GAMESTAGE)
					return S_POPUP_BOSSGUIDE;
				}

			return S_GAME;
		}
	}

	public 	string SCENE_RESULT{
		get { return S_RESULT; }
	}
	
	/// <summary>
	/// Starts a store purchase only while CAN_ITEM is true and returns that flag, so true means the
	/// request was sent, not that the purchase finished.
	/// </summary>
	public bool PurchaseItem(string strItem)
	{
		if(CAN_ITEM)
			IABAndroid.purchaseProduct(strItem);
		
		return CAN_ITEM;
	}
	
	/// <summary>
	/// Builds a Resources path from the type; iType 3 with bBig false loads
	/// "Textures/Items/Ui_storeitem_3Small". A missing asset yields null.
	/// </summary>
	public Texture2D ItemIconTex(bool bBig, int iType)
	{
		string strImagePath = ITEM_ADDRESS + iType.ToString();
		
		if(!bBig)
			strImagePath += "Small";

		return (Texture2D)Resources.Load(strImagePath);
	}
	
	/// <summary>
	/// A purchased item reports its own rate; otherwise the rate comes from GameManager's item of
	/// the same type at index iId-1, so iId 1 maps to index 0.
	/// </summary>
	public float GetItemRate(SItem Idata)
	{
		float fRate = 0f;
				
		if(Idata.Purchased)
			fRate = Idata.fRate;
		else
			fRate = GameManager.instance.GetItem(Idata.iType, Idata.iId-1).fRate;
			
		return fRate;
	}
	
	/// <summary>
	/// Writes to the item's Text_ItemText child, which must exist under gObj. Level-up items show
	/// their rate as a percentage, consumables show their stock, and all others hide the text.
	/// </summary>
	public void SetIconCount(SItem Idata, GameObject gObj)
	{
	
		if(IsLevelUpItem(Idata))
		{
			float	fRate = GetItemRate(Idata);
			string strPerent = string.Empty;
			
			// A rate of 0.25 becomes "25%".
			strPerent = (fRate*100).ToString() + "%";
			
			TextMesh tmText = gObj.transform.FindChild("Text_ItemText").GetComponent<TextMesh>();
			tmText.text = strPerent;
		}
		else if(Idata.bConsume)
		{
			int iItemCount = 0;
			// Type 6 reads BlitTime and type 7 reads Grenade; any other consumable type shows 0.
			if(Idata.iType == 6)
				iItemCount = GameManager.instance.BlitTime;
			else if(Idata.iType == 7)
				iItemCount = GameManager.instance.Grenade;
				
			// Caps the shown number at 999, so a stock of 1500 displays as 999.
			if(MAXVIEW_BLITTIME < iItemCount)
				iItemCount = MAXVIEW_BLITTIME;
				
			TextMesh tmText = gObj.transform.FindChild("Text_ItemText").GetComponent<TextMesh>();
			tmText.text = iItemCount.ToString();
		}
		else
		{
			gObj.transform.FindChild("Text_ItemText").renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Types 3, 4, 5 and 9 are the level-up items; IsMaxLevel and SetIconCount both rely on this
	/// set.
	/// </summary>
	public bool IsLevelUpItem(SItem sItem)
	{
		if(sItem.iType == 4)
			return true;
		if(sItem.iType == 5)
			return true;
		if(sItem.iType == 3)
			return true;
		if(sItem.iType == 9)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Compares iId with the cap for its type: types 4 and 5 max out at 10, type 3 at
	/// MAXITEM_LEVELUP_GPPLUS (3) and type 9 at MAXITEM_LEVELUP_RATEOF_FIRE (3). Only exact
	/// equality counts, and other types never report max.
	/// </summary>
	public bool IsMaxLevel(SItem sItem)
	{
		if(sItem.iType == 4 && sItem.iId == MAXITEM_LEVELUP)
			return true;
		if(sItem.iType == 5 && sItem.iId == MAXITEM_LEVELUP)
			return true;
		if(sItem.iType == 3 && sItem.iId == MAXITEM_LEVELUP_GPPLUS)
			return true;
		if(sItem.iType == 9 && sItem.iId == MAXITEM_LEVELUP_RATEOF_FIRE)
			return true;
			
		return false;
	
	
	}
	
	/// <summary>
	/// Consumables never get a small icon; other items get one only while equipped.
	/// </summary>
	public	bool	HasSmallIcon(SItem Idata)
	{
		if(Idata.bConsume)
			return false;
		
		if(Idata.Equip)
			return true;
	
		return false;
	}

	/// <summary>
	/// Only a stored 1 reads as true; an absent key or any other value reads as false.
	/// </summary>
	public bool DataTrans {
		get 
		{ 	if(PlayerPrefs.GetInt("DataTrans", 0) == 1)
				return true;
	
			return false; 
		}
		set 
		{
			if(value)
				PlayerPrefs.SetInt("DataTrans", 1);
			else
				PlayerPrefs.SetInt("DataTrans", 0);
		}
	}
	
	/// <summary>
	/// Kept in EncryptedPlayerPrefs as 1 or 0. SetCategory writes true each time the singleton is
	/// built, so Ad skips banners unless something later stores false.
	/// </summary>
	public bool ADFREE {
		get 
		{ 	if(EncryptedPlayerPrefs.GetInt("ADFREE", 0) == 1)
				return true;
	
			return false; 
		}
		set 
		{
			if(value)
				EncryptedPlayerPrefs.SetInt("ADFREE", 1);
			else
				EncryptedPlayerPrefs.SetInt("ADFREE", 0);
		}
	}
	
	/// <summary>
	/// Uses the same 1/0 encoding as ADFREE under its own encrypted key.
	/// </summary>
	public bool PREMIUM_BONUS {
		get 
		{ 	
			if(EncryptedPlayerPrefs.GetInt("PREMIUM_BONUS", 0) == 1)
				return true;
	
			return false; 
		}
		set 
		{
			if(value)
				EncryptedPlayerPrefs.SetInt("PREMIUM_BONUS", 1);
			else
				EncryptedPlayerPrefs.SetInt("PREMIUM_BONUS", 0);
		}
	}
	

	
	#region .. [Utility] ..
	public void ProgressLoad()
	{
		// Shows a progress dialog with an empty title and the localized load_title text as its
		// message.
		EtceteraAndroid.showProgressDialog(string.Empty, Language.Get("load_title"));
	}
	
	/// <summary>
	/// Ratio of the real screen width to the platform's reference width; a 1068-pixel-wide Android
	/// screen gives 1068 / 534 = 2.
	/// </summary>
	private float getScreenDensity()
	{
		return Screen.width / GameSetting.SCREEN_WIDTH;
	}
	
	/// <summary>
	/// Reference width, reset to 480 on iPhone or 534 on Android when the singleton is first built.
	/// </summary>
	public static float SCREEN_WIDTH = 534f;
	
	/// <summary>
	/// Places a banner unless ads are disabled. The x position centres a 320-unit span shifted by
	/// fLeft: with density 2 and fLeft 0, left is 320, and a 1080-wide screen gives xpos 540 - 320
	/// = 220. Screen.width / 2 is integer division, so odd widths round down. bUp puts the banner
	/// at y 0; otherwise it sits 50 density-scaled units above the bottom.
	/// </summary>
	public void Ad( float fLeft, bool bUp )
	{
		if(!ADFREE)
		{
			float rate = AdMobAndroid.getScreenDensity();
			
			float left = ((160) +  (fLeft)) * rate;
			float xpos = (Screen.width / 2) - left;
			
			float ypos = (bUp) ? 0f : Screen.height - (50 * rate);
			
			AdMobAndroid.createBanner( AdMobAndroidAd.BOTTOM, xpos, ypos);
		}
		
	}
	
	/// <summary>
	/// Removes the banner whatever ADFREE holds.
	/// </summary>
	public void DestoryAd()
	{
		AdMobAndroid.destroyBanner();
	}
	
	/// <summary>
	/// Returns true until SetIndicate stores 1 for the key; SetIndicate(key, false) makes it true
	/// again.
	/// </summary>
	public bool CanIndicate(string strIndicate)
	{
		if(PlayerPrefs.GetInt(strIndicate, 0) == 1)
			return false;
		
		return true;
	}
	
	public void SetIndicate(string strIndicate, bool bOn)
	{
		if(bOn)
			PlayerPrefs.SetInt(strIndicate, 1);
		else
			PlayerPrefs.SetInt(strIndicate, 0);
	}
	
	public int GunMaster
	{
		set { EncryptedPlayerPrefs.SetInt("GunMaster", value); }
		get { return EncryptedPlayerPrefs.GetInt("GunMaster", 0); }
	}
	
	/// <summary>
	/// Stored with PlayerPrefsX; reading an absent key yields MAXTHROPY zeros, one slot per tier
	/// that GetScoreThropy can return.
	/// </summary>
	public int []TrophyData
	{
		set { PlayerPrefsX.SetIntArray("TrophyData", value); }
		get { return PlayerPrefsX.GetIntArray("TrophyData", 0, MAXTHROPY);}
	}
	
	/// <summary>
	/// Maps a score to a trophy index from 0 to 9 using strict greater-than thresholds, or to -1 at
	/// 3000 or less. Example: 3000 gives -1, 3001 gives 0, 100000 gives 8 and 100001 gives 9.
	/// </summary>
	public int GetScoreThropy(int iScore)
	{
		int iTrophy = -1;
		
		if(100000 < iScore) { iTrophy = 9;}
		else if(50000 < iScore) { iTrophy = 8;}
		else if(30000 < iScore) { iTrophy = 7;}
		else if(20000 < iScore) { iTrophy = 6;}
		else if(15000 < iScore) { iTrophy = 5;}
		else if(13000 < iScore) { iTrophy = 4;}
		else if(10000 < iScore) { iTrophy = 3;}
		else if(8000 < iScore) 	{ iTrophy = 2;}
		else if(5000 < iScore) 	{ iTrophy = 1;}
		else if(3000 < iScore) 	{ iTrophy = 0;}
		
		return iTrophy;
	}
	
	/// <summary>
	/// Uses the same thresholds as GetScoreThropy, so index and label stay paired: 13500 gives
	/// index 4 and "13K", and a score of 3000 or less gives an empty string.
	/// </summary>
	public string GetScoreName(int iScore)
	{
		string strTrophyName = string.Empty;

		if(100000 < iScore) 	{ strTrophyName = "100K";}
		else if(50000 < iScore) { strTrophyName = "50K";}
		else if(30000 < iScore) { strTrophyName = "30K";}
		else if(20000 < iScore) { strTrophyName = "20K";}
		else if(15000 < iScore) { strTrophyName = "15K";}
		else if(13000 < iScore) { strTrophyName = "13K";}
		else if(10000 < iScore) { strTrophyName = "10K";}
		else if(8000 < iScore) 	{ strTrophyName = "8K";}
		else if(5000 < iScore) 	{ strTrophyName = "5K";}
		else if(3000 < iScore) 	{ strTrophyName = "3K";}

		return strTrophyName;
	}
	
	/// <summary>
	/// Groups thousands with the current culture's separator; 1234567 gives "1,234,567" under an
	/// English culture, and 0 gives "0".
	/// </summary>
	public string CommaCount(int iCount)
	{
		return string.Format("{0:#,0}", iCount);
	}
	
	/// <summary>
	/// Any reachability state other than NotReachable counts as online.
	/// </summary>
	public bool CheckInternet()
	{
		bool	bNetwork = false;

		if(iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
			bNetwork = true;

		return bNetwork;
	}
	
	public void AskForReview()
	{
		
		// Clears the stored review-prompt state first so the prompt appears now, pointing at this
		// build's PACKAGENAME.
		EtceteraAndroid.resetAskForReview();
		EtceteraAndroid.askForReviewNow("Please rate my app!", "It will really make me happy if you do...", instance.PACKAGENAME);
	}
	
	/// <summary>
	/// Returns only the suffix and matches exact values: 1, 2 and 3 give st, nd and rd, and every
	/// other number, 21 included, gives th.
	/// </summary>
	public string GetRankString(int iRank)
	{
		string strSuffix = string.Empty;
		if(iRank == 1)
			strSuffix = "st";
		else if(iRank == 2)
			strSuffix = "nd";
		else if(iRank == 3)
			strSuffix = "rd";
		else
			strSuffix = "th";
		
		return strSuffix;
	}
	

	/// <summary>
	/// Snaps the overlay to opaque black, then fades it to transparent over 1.5 seconds; the camera
	/// must carry a CameraFade component.
	/// </summary>
	public void FadeIn(GameObject objCamera)
	{
		CameraFade camFade = objCamera.GetComponent<CameraFade>();
		
		camFade.SetScreenOverlayColor(instance.FADE_START);
		camFade.StartFade(instance.FADE_END, 1.5f);
	}
	/// <summary>
	/// Coroutine for scene changes. It ends the AdPopCorn view, starts a fade to black over
	/// FADE_TIME and then yields on the async load, so the fade runs while the scene loads; the
	/// caller must start it with StartCoroutine.
	/// </summary>
	public IEnumerator NextLevel(GameObject objCamera, string strScene)
	{
		
		EndAdPopCorn();
		
		CameraFade camFade = objCamera.GetComponent<CameraFade>();
		
		camFade.StartFade(instance.FADE_START, FADE_TIME);
		
		yield return Application.LoadLevelAsync(strScene);
	}
	
	#region .. [AdPopCorn] .. */
	/// <summary>
	/// Tracks whether Begin has run since the last End or UnView, so repeated ViewAdPopCorn calls
	/// don't restart the view.
	/// </summary>
	private	bool m_bViewAdPopcorn = false;
	public void ViewAdPopCorn(float fXpos, float fYpos)
	{
		if(!m_bViewAdPopcorn)
		{
			m_bViewAdPopcorn = true;
			AdPopCorn.Begin();
			AdPopCorn.SetPos(fXpos, fYpos);
		}
	}
	
	public void EndAdPopCorn()
	{
		m_bViewAdPopcorn = false;
		AdPopCorn.End();
	}
	
	/// <summary>
	/// Hides the view by moving it to -200, -200 instead of ending it; clearing the flag means the
	/// next ViewAdPopCorn calls Begin again.
	/// </summary>
	public void UnViewAdPopCorn()
	{
		if(m_bViewAdPopcorn)
		{
			m_bViewAdPopcorn = false;
			AdPopCorn.SetPos(-200f, -200f);
		}
	}
	#endregion
	
	/// <summary>
	/// The hell gate opens if any boss clear is recorded in sets 1 to MAX_SET or, failing that, if
	/// the player's level id is at least the level reached at 700000 experience.
	/// </summary>
	public bool CanHellGate()
	{
		int iSet = 0;
		// Set numbers are 1-based, hence i+1.
		for(int i=0;i<MAX_SET;i++)
			iSet += GameManager.instance.GetSetBossClearCount(i+1);
		
		if(0 < iSet)
			return true;
		
		
		Level LvTemp = GameManager.instance.GetLevel(GameManager.instance.UserExp);
		if(GameManager.instance.GetLevel(HELLGATE_MINLEVEL_EXP).iId <= LvTemp.iId)
			return true;
		
		
		return false;
	}
	
	#endregion
	
	
	#region .. [GAMECENTERMANAGER] .. */ 
	private static GameSetting s_Instance = null;
	/// <summary>
	/// Builds the singleton on first access. s_Instance is assigned before SetCategory because
	/// SetCategory writes through s_Instance. LoadScript runs last because it loads the file path
	/// that SetCategory stores in STR_ACHIEVEMENT.
	/// </summary>
	public static GameSetting instance {
		get {
			if (s_Instance == null) 
			{
				s_Instance = new GameSetting();
				
				s_Instance.SetCategory();

				if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					SCREEN_WIDTH = 480f;
				}
				else if(Application.platform == RuntimePlatform.Android)
				{
					SCREEN_WIDTH = 534f;
				}
				
				s_Instance.LoadScript();
			}
			
			return s_Instance;
		}
	}
	
	
	/// <summary>
	/// Copies per-store values from nine-entry parallel arrays, all indexed by (int)eCategory.
	/// Entries at one index belong together, so any edit must keep positions aligned across arrays,
	/// and a category value outside 0 to 8 throws IndexOutOfRangeException.
	/// </summary>
	public void SetCategory()
	{
		string [] arrstrGameUrl = 
		{
			"http://link.example/a",
			"http://link.example/b",
			"http://link.example/a",
			"link.example/c",
			"link.example/c",
			"http://link.example/d",
			"http://link.example/d",
			"link.example/e",
			"link.example/c"
		};
		
		string [] arrstrPackageName = 
		{
			"com.exampleone.igunzombie",
			"com.exampleone.igunzombieReload",
			"com.exampleone.igunzombiePremium",
			"com.exampletwo.igunzombie",
			"com.exampletwo.igunzombie",
			"com.exampletwo.igunzombieReloaded",
			"com.exampletwo.igunzombiePremium",
			"com.exampletwo.igunzombieTstore",
			"com.exampletwo.igunzombieAmazon"
		};
		
		string [] arrstrVersionURL = 
		{
			"http://versions.example/iphoneEnter112.php",
			"http://versions.example/iphoneGame112.php",
			"http://versions.example/iphoneGame112.php",
			"http://versions.example/version114.php",
			"http://versions.example/version114.php",
			"http://versions.example/version114.php",
			"http://versions.example/version114.php",
			"http://versions.example/AndroidPremiumVersion100.php",
			"http://versions.example/version114.php"
		};
		
		string [] arrstrAchieveFile = 
		{
			"Scripts/AchievementTitle_EnterPrimium",
			"Scripts/AchievementTitle_IPhoneReloaded",
			"Scripts/AchievementTitle_IPhonePremium",
			"Scripts/AchievementTitle_Android",
			"Scripts/AchievementTitle_Android",
			"Scripts/AchievementTitle_Android",
			"Scripts/AchievementTitle_Android",
			"Scripts/AchievementTitle_Android",
			"Scripts/AchievementTitle_Android"
		};
		
		string [] arrAdmobID = 
		{
			"YOUR_ADMOB_ID_ENTER",		// ENTER
			"YOUR_ADMOB_ID_IRELOADED",	// IRELOAED
			"YOUR_ADMOB_ID_ENTER",		// IPRIMIUM
			"YOUR_ADMOB_ID_ANDROID",	// AND
			"YOUR_ADMOB_ID_ANDROID",	// ARE
			"YOUR_ADMOB_ID_ARI",		// ARI
			"YOUR_ADMOB_ID_ANDROID",	// AP
			"YOUR_ADMOB_ID_STORES",		// ATS
			"YOUR_ADMOB_ID_STORES"		// AAS
		};
		
		string [] arrFlurryID =
		{
			"YOUR_FLURRY_ID_ENTER",		// ENTER
			"YOUR_FLURRY_ID_IRELOADED",	// IRELOAED
			"YOUR_FLURRY_ID",			// IPRIMIUM
			"YOUR_FLURRY_ID_ANDROID",	// AND
			"YOUR_FLURRY_ID_ANDROID",	// ARE
			"YOUR_FLURRY_ID_ARI",		// ARI
			"YOUR_FLURRY_ID_AP",		// AP
			"YOUR_FLURRY_ID_STORES",	// ATS
			"YOUR_FLURRY_ID_STORES"		// AAS
		};
		
		string [] arrStrItemData =
		{
			"Scripts/ItemEnter",
			"Scripts/ItemReloaded",
			"Scripts/ItemPremium",
			"Scripts/ItemAndroid",
			"Scripts/ItemAndroid",
			"Scripts/ItemAndroidReloaded",
			"Scripts/ItemAndroidPremium",
			"Scripts/ItemAndroidTstore",
			"Scripts/ItemAndroidAmazon"
		};
		
		s_Instance.GAMEURL			= arrstrGameUrl[(int)eCategory];
		s_Instance.PACKAGENAME		= arrstrPackageName[(int)eCategory];
		s_Instance.VERSIONURL		= arrstrVersionURL[(int)eCategory];
		s_Instance.STR_ACHIEVEMENT	= arrstrAchieveFile[(int)eCategory];
		s_Instance.ADMOB_ID			= arrAdmobID[(int)eCategory];
		s_Instance.STR_ITEMDATA 	= arrStrItemData[(int)eCategory];
		s_Instance.FLURRY_ID		= arrFlurryID[(int)eCategory];
		s_Instance.ADFREE = true;
	}
	
	public void LoadScript()
	{
		// Resources.Load returns null if STR_ACHIEVEMENT names no asset, and reading text would
		// then throw.
		TextAsset tx_text = (TextAsset)Resources.Load(STR_ACHIEVEMENT);
		string str_text = tx_text.text;
		TinyXmlReader xmlReader = new TinyXmlReader(str_text);
		

		// Each pass tests the current tag against every known name: a plain tag's content goes to
		// its field, while a list tag enters an inner loop.
		while (xmlReader.Read())
		{
			if(xmlReader.tagName == "LEADERBOARD_HELLMAXKILL" && xmlReader.isOpeningTag)
				LEADERBOARD_HELLMAXKILL = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_TOTALKILL" && xmlReader.isOpeningTag)
				LEADERBOARD_TOTALKILL = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_HEADSHOTCOMBO" && xmlReader.isOpeningTag)
				LEADERBOARD_HEADSHOTCOMBO = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_PLAYCOUNT" && xmlReader.isOpeningTag)
				LEADERBOARD_PLAYCOUNT = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_GP" && xmlReader.isOpeningTag)
				LEADERBOARD_GP = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_BOSSKILL" && xmlReader.isOpeningTag)
				LEADERBOARD_BOSSKILL = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_MEDAL" && xmlReader.isOpeningTag)
				LEADERBOARD_MEDAL = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_GUNUNLOCK" && xmlReader.isOpeningTag)
				LEADERBOARD_GUNUNLOCK = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_GUNFULLUP" && xmlReader.isOpeningTag)
				LEADERBOARD_GUNFULLUP = xmlReader.content;

			if(xmlReader.tagName == "LEADERBOARD_SRANK" && xmlReader.isOpeningTag)
				LEADERBOARD_SRANK = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_FACEBOOKFEED" && xmlReader.isOpeningTag)
				LEADERBOARD_FACEBOOKFEED = xmlReader.content;
			
			if(xmlReader.tagName == "LEADERBOARD_TWITTERFEED" && xmlReader.isOpeningTag)
				LEADERBOARD_TWITTERFEED = xmlReader.content;
				
				
			if(xmlReader.tagName == "LEADERBOARD_SETTOTALKILL" && xmlReader.isOpeningTag)
			{
				// Reads children while inside the named element; a child whose tag is a number
				// from 0 to MAX_SET-1 fills that slot, so <2>id</2> sets index 2, and other tags
				// are skipped.
				while(xmlReader.Read("LEADERBOARD_SETTOTALKILL"))
				{
					for(int i=0;i<GameSetting.MAX_SET;i++)
					{
						if(xmlReader.tagName == i.ToString() && xmlReader.isOpeningTag )
							LEADERBOARD_SETTOTALKILL[i] = xmlReader.content;
					}
				}
			}
				
			if(xmlReader.tagName == "LEADERBOARD_HELLTOTALKILL" && xmlReader.isOpeningTag)
				LEADERBOARD_HELLTOTALKILL = xmlReader.content;
				
			if(xmlReader.tagName == "LEADERBOARD_HELLGATESCORE" && xmlReader.isOpeningTag)
				LEADERBOARD_HELLGATESCORE = xmlReader.content;
			
			if(xmlReader.tagName == "ACHIEVEMENT_TOTALKILL" && xmlReader.isOpeningTag)
			{
				while(xmlReader.Read("ACHIEVEMENT_TOTALKILL"))
				{
					for(int i=0;i<ACHIEVEMENT_TOTALKILL.Length;i++)
					{
						if(xmlReader.tagName == i.ToString() && xmlReader.isOpeningTag )
							ACHIEVEMENT_TOTALKILL[i] = xmlReader.content;
					}
				}
			}
			
			if(xmlReader.tagName == "ACHIEVEMENT_HEADSHOT" && xmlReader.isOpeningTag)
			{
				while(xmlReader.Read("ACHIEVEMENT_HEADSHOT"))
				{
					for(int i=0;i<ACHIEVEMENT_HEADSHOT.Length;i++)
					{
						if(xmlReader.tagName == i.ToString() && xmlReader.isOpeningTag )
							ACHIEVEMENT_HEADSHOT[i] = xmlReader.content;
					}
				}
				
			}
			
			if(xmlReader.tagName == "ACHIEVEMENT_HEADSHOTCOMBO" && xmlReader.isOpeningTag)
			{
				while(xmlReader.Read("ACHIEVEMENT_HEADSHOTCOMBO"))
				{
					for(int i=0;i<ACHIEVEMENT_HEADSHOTCOMBO.Length;i++)
					{
						if(xmlReader.tagName == i.ToString() && xmlReader.isOpeningTag )
							ACHIEVEMENT_HEADSHOTCOMBO[i] = xmlReader.content;
					}
				}
			}
			
			
			if(xmlReader.tagName == "ACHIEVEMENT_HELLWAVEKILL" && xmlReader.isOpeningTag)
			{
				while(xmlReader.Read("ACHIEVEMENT_HELLWAVEKILL"))
				{
					for(int i=0;i<ACHIEVEMENT_HELLWAVEKILL.Length;i++)
					{
						if(xmlReader.tagName == i.ToString() && xmlReader.isOpeningTag )
							ACHIEVEMENT_HELLWAVEKILL[i] = xmlReader.content;
					}
				}
			}
			
			
			if(xmlReader.tagName == "ACHIEVEMENT_SRANK" && xmlReader.isOpeningTag)
			{
				while(xmlReader.Read("ACHIEVEMENT_SRANK"))
				{
					// Bounded by MAX_SET rather than by the array length; both are 5.
					for(int i=0;i<MAX_SET;i++)
					{
						if(xmlReader.tagName == i.ToString() && xmlReader.isOpeningTag )
							ACHIEVEMENT_SRANK[i] = xmlReader.content;
					}
				}
			}
			
			if(xmlReader.tagName == "ACHIEVEMENT_GUNCOLLECT" && xmlReader.isOpeningTag)
			{
				while(xmlReader.Read("ACHIEVEMENT_GUNCOLLECT"))
				{
					for(int i=0;i<ACHIEVEMENT_GUNCOLLECT.Length;i++)
					{
						if(xmlReader.tagName == i.ToString() && xmlReader.isOpeningTag )
							ACHIEVEMENT_GUNCOLLECT[i] = xmlReader.content;
					}
				}
			}
			
			if(xmlReader.tagName == "ACHIEVEMENT_GUNMASTER" && xmlReader.isOpeningTag)
			{
				while(xmlReader.Read("ACHIEVEMENT_GUNMASTER"))
				{
					for(int i=0;i<ACHIEVEMENT_GUNMASTER.Length;i++)
					{
						if(xmlReader.tagName == i.ToString() && xmlReader.isOpeningTag )
							ACHIEVEMENT_GUNMASTER[i] = xmlReader.content;
					}
				}
			}
		}
	}
	#endregion
}
