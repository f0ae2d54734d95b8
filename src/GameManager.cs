using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's state and rules, created on first use; it reads its data then. What must outlive a
/// run is kept in PlayerPrefs (Gp, experience and the items bought in EncryptedPlayerPrefs).
/// </summary>
public class GameManager
{
	public enum EOption
	{
		Option_General
	}

	private const int FEED_BONUS_GP = 100;
	/// <summary>
	/// Hell kills needed for each bonus step, and the Gp of each step.
	/// </summary>
	private int[] m_arrHellBonusKill = {100, 300, 500, 1000};
	private int[] m_arrHellBonusGp = {500, 1000, 2000, 5000};

	private List<SItem> m_listItem = new List<SItem>();
	private List<GunData> m_listGun = new List<GunData>();
	private List<Level> m_listLevel = new List<Level>();
	private ArrayList[] m_arrObjective;
	private bool[,] m_arrMedal = new bool[GameSetting.MAX_SET, GameSetting.MAX_DIFICULTY];
	private Dictionary<string, int[]> m_dicAchieveCount = new Dictionary<string, int[]>();

	public DataAchievement m_DataAchievement = new DataAchievement();

	public int		Set = 1;
	public int		Stage = 1;
	public int		LastStage = 0;
	public string	strGun;
	public int		m_iObjective = 0;
	public bool		StartSelect = false;
	public EOption	m_bSelectOption = EOption.Option_General;
	public bool		m_bMissionFailed = false;
	public int		CurrentHellWave = 0;
	public int		CurrentHellWaveMaxKill = 0;
	public int		CurrentHellKill = 0;

	private static GameManager s_Instance = null;
	public static GameManager instance {
		get {
			if (s_Instance == null)
			{
				s_Instance = new GameManager();
				s_Instance.LoadData();
			}
			return s_Instance;
		}
	}

	#region .. [Values] ..
	public bool SoundOnOFF {
		get { return PlayerPrefs.GetInt("SoundOnOFF", 1) == 1; }
		set { PlayerPrefs.SetInt("SoundOnOFF", value ? 1 : 0); }
	}

	/// <summary>
	/// Rounds played, counted by the game round; 1 before the first round.
	/// </summary>
	public int MissionPlayCount {
		get { return PlayerPrefs.GetInt("MissionPlayCount", 1); }
		set { PlayerPrefs.SetInt("MissionPlayCount", value); }
	}

	public int Gp {
		get { return EncryptedPlayerPrefs.GetInt("Gp", 0); }
		set { EncryptedPlayerPrefs.SetInt("Gp", value); }
	}

	public int ViewGp {
		get { return Math.Min(Gp, GameSetting.MAXVIEW_GP); }
	}

	public int UserExp {
		get { return EncryptedPlayerPrefs.GetInt("UserExp", 0); }
		set { EncryptedPlayerPrefs.SetInt("UserExp", value); }
	}

	public int BlitTime {
		get { return EncryptedPlayerPrefs.GetInt("BlitTime", 0); }
		set { EncryptedPlayerPrefs.SetInt("BlitTime", value); }
	}

	public int Grenade {
		get { return EncryptedPlayerPrefs.GetInt("Grenade", 0); }
		set { EncryptedPlayerPrefs.SetInt("Grenade", value); }
	}

	public int ViewBlitTime()
	{
		return Math.Min(BlitTime, GameSetting.MAXVIEW_BLITTIME);
	}

	public int HellWaveMaxKill {
		get { return PlayerPrefs.GetInt("HellWaveMaxKill", 0); }
		set { PlayerPrefs.SetInt("HellWaveMaxKill", value); }
	}

	public int TodayTotalKill {
		get { return PlayerPrefs.GetInt("TodayTotalKill", 0); }
		set { PlayerPrefs.SetInt("TodayTotalKill", value); }
	}

	public int BeforTodayTotalKill {
		get { return PlayerPrefs.GetInt("BeforTodayTotalKill", 0); }
		set { PlayerPrefs.SetInt("BeforTodayTotalKill", value); }
	}

	/// <summary>
	/// The test mode of the screens; off for good, as it would give purchases away.
	/// </summary>
	public bool Test()
	{
		return false;
	}

	/// <summary>
	/// Shows or hides obj and its children (renderers and colliders); they stay active, so
	/// messages still reach them.
	/// </summary>
	public void SetView(GameObject obj, bool bOn)
	{
		if (obj.renderer != null)
			obj.renderer.enabled = bOn;

		Collider col = obj.GetComponent<Collider>();
		if (col != null)
			col.enabled = bOn;

		foreach (Transform child in obj.transform)
			SetView(child.gameObject, bOn);
	}
	#endregion

	#region .. [Data] ..
	/// <summary>
	/// The records of a data file: for each record tag, its child tags and their text.
	/// </summary>
	private List<Dictionary<string, string>> ReadRecords(string strPath, string strRecord)
	{
		List<Dictionary<string, string>> listRecord = new List<Dictionary<string, string>>();
		TextAsset txtAsset = (TextAsset)Resources.Load(strPath);
		TinyXmlReader xmlReader = new TinyXmlReader(txtAsset.text);
		while (xmlReader.Read())
		{
			if (xmlReader.tagName == strRecord && xmlReader.isOpeningTag)
			{
				Dictionary<string, string> dicRecord = new Dictionary<string, string>();
				while (xmlReader.Read(strRecord))
				{
					if (xmlReader.isOpeningTag)
						dicRecord[xmlReader.tagName] = xmlReader.content;
				}
				listRecord.Add(dicRecord);
			}
		}
		return listRecord;
	}

	private float ParseFloat(string strValue)
	{
		return float.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
	}

	private void LoadData()
	{
		foreach (Dictionary<string, string> rec in ReadRecords(GameSetting.instance.STR_ITEMDATA, "Item"))
		{
			SItem sItem = new SItem();
			sItem.iType = int.Parse(rec["Type"]);
			sItem.iId = int.Parse(rec["Id"]);
			sItem.fRate = ParseFloat(rec["Rate"]);
			sItem.bConsume = rec["Consume"] == "1";
			sItem.strProductID = rec["ProductID"];
			sItem.strPrice = rec["Price"];
			sItem.strName = "store_itemname" + rec["Type"] + "_1";
			sItem.Address = "store_item" + rec["Type"] + "_";
			sItem.iPurchaseCount = int.Parse(rec["Count"]);
			m_listItem.Add(sItem);
		}

		foreach (Dictionary<string, string> rec in ReadRecords("Scripts/GunData", "Gun"))
		{
			GunData gun = new GunData();
			gun.strName = rec["Name"];
			gun.iCategory = int.Parse(rec["Set"]);
			gun.iDifficulty = int.Parse(rec["Difficulty"]);
			gun.bDefault = rec["Default"] == "1";
			gun.arrLevelKill = Array.ConvertAll(rec["Kill"].Split(','), int.Parse);
			gun.fBaseDamage = ParseFloat(rec["Damage"]);
			gun.fDamageUp = ParseFloat(rec["DamageUp"]);
			gun.fRate = ParseFloat(rec["Rate"]);
			gun.iBullet = int.Parse(rec["Bullet"]);
			gun.fDuration = ParseFloat(rec["Duration"]);
			gun.LoadKill();
			m_listGun.Add(gun);
			if (gun.bDefault)
				strGun = gun.strName;
		}

		foreach (Dictionary<string, string> rec in ReadRecords("Scripts/Level", "Level"))
		{
			Level lv = new Level();
			lv.iId = int.Parse(rec["Id"]);
			lv.iExp = int.Parse(rec["Exp"]);
			lv.strLevel = rec["Name"];
			lv.fPlusExp = ParseFloat(rec["PlusExp"]);
			lv.fPlusHealth = ParseFloat(rec["PlusHealth"]);
			m_listLevel.Add(lv);
		}

		foreach (Dictionary<string, string> rec in ReadRecords("Scripts/AchievementCount", "Count"))
			m_dicAchieveCount[rec["Type"]] = Array.ConvertAll(rec["Value"].Split(','), int.Parse);

		LoadObjectiveData();
		InitMedal();
	}
	#endregion

	#region .. [Items] ..
	/// <summary>
	/// The store's slots: slot i holds item type i (level-up types at their next level), and slot
	/// 10 the lottery.
	/// </summary>
	public SItem[] ItemData {
		get {
			SItem[] arrItem = new SItem[11];
			for (int i = 0; i < arrItem.Length; i++)
				arrItem[i] = GetLevelUpItem(GetItem(i, 0));
			return arrItem;
		}
	}

	public SItem GetItem(int iType, int iId)
	{
		foreach (SItem sItem in m_listItem)
		{
			if (sItem.iType == iType && sItem.iId == iId)
				return sItem;
		}
		return null;
	}

	/// <summary>
	/// For a level-up item the entry of the next level to buy, or the top entry once it is bought;
	/// any other item unchanged.
	/// </summary>
	public SItem GetLevelUpItem(SItem sItem)
	{
		if (!GameSetting.instance.IsLevelUpItem(sItem))
			return sItem;

		SItem sLevel = GetItem(sItem.iType, 1);
		while (sLevel.Purchased && !GameSetting.instance.IsMaxLevel(sLevel))
			sLevel = GetItem(sItem.iType, sLevel.iId + 1);
		return sLevel;
	}

	/// <summary>
	/// Grants what billing reports bought: a pack adds its amount, any other item becomes bought
	/// and equipped.
	/// </summary>
	public void PurchaseSucceededEvent(string strProductId)
	{
		foreach (SItem sItem in m_listItem)
		{
			if (sItem.strProductID != strProductId)
				continue;

			if (sItem.bConsume)
			{
				if (sItem.iType == 6)
					BlitTime += sItem.iPurchaseCount;
				else if (sItem.iType == 7)
					Grenade += sItem.iPurchaseCount;
				else if (sItem.iType == 8)
					Gp += sItem.iPurchaseCount;
			}
			else
			{
				sItem.Purchased = true;
				sItem.Equip = true;
			}
			return;
		}
	}
	#endregion

	#region .. [Guns] ..
	/// <summary>
	/// The gun of that name; "" is the current gun.
	/// </summary>
	public GunData GetGunData(string strName)
	{
		if (string.Empty == strName)
			strName = strGun;

		foreach (GunData gun in m_listGun)
		{
			if (gun.strName == strName)
				return gun;
		}
		return null;
	}

	/// <summary>
	/// Guns bought in a set (index 0-4).
	/// </summary>
	public int GetGunPurchaseCount(int iSetIndex)
	{
		int iCount = 0;
		foreach (GunData gun in m_listGun)
		{
			if (gun.iCategory == iSetIndex + 1 && gun.Purchase)
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// Guns of a set (1-5) at that level or above.
	/// </summary>
	public int GetGunLevelCount(int iSet, int iLevel)
	{
		int iCount = 0;
		foreach (GunData gun in m_listGun)
		{
			if (gun.iCategory == iSet && iLevel <= gun.Level)
				iCount++;
		}
		return iCount;
	}

	/// <summary>
	/// The highest set open: set 1, and one more for each set in turn whose boss is cleared.
	/// </summary>
	public int PurchaseSet {
		get {
			int iSet = 1;
			while (iSet < GameSetting.MAX_SET && 0 < GetSetBossClearCount(iSet))
				iSet++;
			return iSet;
		}
	}

	/// <summary>
	/// Whether the difficulty group that unlocks the gun has all its objectives done.
	/// </summary>
	public bool CompleteLevel(GunData gun)
	{
		if (gun.iDifficulty < 2)
			return true;

		foreach (ObjectiveData objData in GetArrayObjective(gun.iCategory - 1, gun.iDifficulty))
		{
			if (!objData.Success)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Boss stages (10, 20, 30) of a set (1-5) that one of its guns has cleared.
	/// </summary>
	public int GetSetBossClearCount(int iSet)
	{
		int iCount = 0;
		for (int iStage = GameSetting.BOSS_STAGE; iStage <= GameSetting.MAX_GAMESTAGE; iStage += GameSetting.BOSS_STAGE)
		{
			foreach (GunData gun in m_listGun)
			{
				if (gun.iCategory == iSet && GetStgageGrade(gun.strName, iStage) != (int)GRADE.GRADE_NON)
				{
					iCount++;
					break;
				}
			}
		}
		return iCount;
	}

	/// <summary>
	/// The grade the game round saved for a gun's stage, or GRADE_NON.
	/// </summary>
	public int GetStgageGrade(string strGunName, int iStage)
	{
		return PlayerPrefs.GetInt("Grade" + strGunName + "_" + iStage.ToString(), (int)GRADE.GRADE_NON);
	}

	public string GradeToString(GRADE eGrade)
	{
		return eGrade.ToString().Substring("GRADE_".Length);
	}
	#endregion

	#region .. [Objectives] ..
	/// <summary>
	/// Reads the objective file; each objective's Success is kept under its set, group and place.
	/// </summary>
	public void LoadObjectiveData()
	{
		m_arrObjective = new ArrayList[GameSetting.MAX_SET];
		for (int iSet = 0; iSet < GameSetting.MAX_SET; iSet++)
		{
			m_arrObjective[iSet] = new ArrayList();
			for (int iGroup = 0; iGroup < GameSetting.MAX_DIFICULTY; iGroup++)
				m_arrObjective[iSet].Add(new ArrayList());
		}

		foreach (Dictionary<string, string> rec in ReadRecords("Scripts/Objective", "Objective"))
		{
			int iSet = int.Parse(rec["Set"]);
			ArrayList arrGroup = (ArrayList)m_arrObjective[iSet][int.Parse(rec["Group"])];
			ObjectiveData objData = new ObjectiveData();
			objData.iKind = int.Parse(rec["Kind"]);
			objData.iValue1 = int.Parse(rec["Value1"]);
			objData.iValue2 = int.Parse(rec["Value2"]);
			objData.AddressStr = rec["Address"];
			objData.iGp = int.Parse(rec["Gp"]);
			objData.iExp = int.Parse(rec["Exp"]);
			objData.strKey = "Objective" + rec["Set"] + "_" + rec["Group"] + "_" + arrGroup.Count.ToString();
			arrGroup.Add(objData);
		}
	}

	/// <summary>
	/// The objectives of a set (index 0-4) and group (0-3); group -1 gives all of the set.
	/// </summary>
	public ArrayList GetArrayObjective(int iSetIndex, int iGroup)
	{
		if (iGroup >= 0)
			return (ArrayList)m_arrObjective[iSetIndex][iGroup];

		ArrayList arrAll = new ArrayList();
		foreach (ArrayList arrGroup in m_arrObjective[iSetIndex])
			arrAll.AddRange(arrGroup);
		return arrAll;
	}

	/// <summary>
	/// One ArrayList a set, of its group ArrayLists.
	/// </summary>
	public ArrayList[] TotalObjective()
	{
		return m_arrObjective;
	}

	/// <summary>
	/// The first group of a set with an objective not done, else the last.
	/// </summary>
	public int GetCurrentGroupNum(int iSetIndex)
	{
		for (int iGroup = 0; iGroup < GameSetting.MAX_DIFICULTY; iGroup++)
		{
			foreach (ObjectiveData objData in GetArrayObjective(iSetIndex, iGroup))
			{
				if (!objData.Success)
					return iGroup;
			}
		}
		return GameSetting.MAX_DIFICULTY - 1;
	}

	/// <summary>
	/// Whether that medal was awarded. The callers ask it of a set whose objectives are all done; it
	/// records the award as it answers false, so that the caller pays the reward once.
	/// </summary>
	public bool HasMedal(int iSetIndex, int iGroup)
	{
		bool bHad = m_arrMedal[iSetIndex, iGroup];
		if (!bHad)
		{
			m_arrMedal[iSetIndex, iGroup] = true;
			PlayerPrefs.SetInt("Medal" + iSetIndex.ToString() + "_" + iGroup.ToString(), 1);
		}
		return bHad;
	}

	/// <summary>
	/// Reloads the medal records.
	/// </summary>
	public void InitMedal()
	{
		for (int iSet = 0; iSet < GameSetting.MAX_SET; iSet++)
		{
			for (int iGroup = 0; iGroup < GameSetting.MAX_DIFICULTY; iGroup++)
				m_arrMedal[iSet, iGroup] = PlayerPrefs.GetInt("Medal" + iSet.ToString() + "_" + iGroup.ToString(), 0) == 1;
		}
	}
	#endregion

	#region .. [Levels] ..
	public Level GetLevel(int iExp)
	{
		Level lvFound = m_listLevel[0];
		foreach (Level lv in m_listLevel)
		{
			if (lv.iExp <= iExp)
				lvFound = lv;
		}
		return lvFound;
	}

	/// <summary>
	/// 0-1 of the way through the current level; 1 at the top level.
	/// </summary>
	public float LevelRate(int iExp)
	{
		Level lv = GetLevel(iExp);
		int iIndex = m_listLevel.IndexOf(lv);
		if (iIndex + 1 >= m_listLevel.Count)
			return 1f;

		return (float)(iExp - lv.iExp) / (m_listLevel[iIndex + 1].iExp - lv.iExp);
	}

	/// <summary>
	/// The Gp that many hell kills earn: the highest step reached, 0 below the first.
	/// </summary>
	public int HellClearBonusGp(int iKill)
	{
		int iGp = 0;
		for (int i = 0; i < m_arrHellBonusKill.Length; i++)
		{
			if (m_arrHellBonusKill[i] <= iKill)
				iGp = m_arrHellBonusGp[i];
		}
		return iGp;
	}

	/// <summary>
	/// On a new day, today's kill counts start again from 0.
	/// </summary>
	public void DailyQuestDayCheck()
	{
		string strToday = DateTime.Now.ToString("yyyyMMdd");
		if (PlayerPrefs.GetString("DailyQuestDay", string.Empty) != strToday)
		{
			PlayerPrefs.SetString("DailyQuestDay", strToday);
			TodayTotalKill = 0;
			BeforTodayTotalKill = 0;
		}
	}
	#endregion

	#region .. [Feeds] ..
	public void FacebookFeed(FEEDMESSAGE eFeed, string strTitle, string strMessage, string strDescription)
	{
		FacebookAndroid.showFeedDialog(GameSetting.FACEBOOK_LINK, GameSetting.FACEBOOK_IMAGE, strTitle, strMessage, strDescription);
	}

	public void TwitterFeed(FEEDMESSAGE eFeed, string strMessage)
	{
		TwitterAndroid.postUpdate(strMessage + " " + GameSetting.instance.STR_TWITTEERADD);
	}

	/// <summary>
	/// Posts of today that paid a bonus, under the key strFeed.
	/// </summary>
	private int TodayFeedCount(string strFeed)
	{
		if (PlayerPrefs.GetString(strFeed + "Day", string.Empty) != DateTime.Now.ToString("yyyyMMdd"))
			return 0;
		return PlayerPrefs.GetInt(strFeed + "Count", 0);
	}

	private void CompleteFeed(string strFeed, int iMax)
	{
		int iCount = TodayFeedCount(strFeed);
		if (iCount < iMax)
		{
			Gp += FEED_BONUS_GP;
			PlayerPrefs.SetString(strFeed + "Day", DateTime.Now.ToString("yyyyMMdd"));
			PlayerPrefs.SetInt(strFeed + "Count", iCount + 1);
		}
	}

	/// <summary>
	/// Whether today's Facebook bonus is all paid (MAX_DAILYFACEBOOK_BONUS posts).
	/// </summary>
	public bool HasFacebookDayBonus {
		get { return TodayFeedCount("Facebook") >= GameSetting.MAX_DAILYFACEBOOK_BONUS; }
	}

	public bool HasTwitterDayBonus {
		get { return TodayFeedCount("Twitter") >= GameSetting.MAX_DAILYTWITTER_BONUS; }
	}

	public int GetFaceBookBonus()
	{
		return FEED_BONUS_GP;
	}

	public int GetTwitterBonus()
	{
		return FEED_BONUS_GP;
	}

	public void CompleteFaceBookFeed()
	{
		CompleteFeed("Facebook", GameSetting.MAX_DAILYFACEBOOK_BONUS);
	}

	public void CompleteTwitterFeed()
	{
		CompleteFeed("Twitter", GameSetting.MAX_DAILYTWITTER_BONUS);
	}

	/// <summary>
	/// Writes the Gp on the bonus object and places it, from where it stands, in front of the camera.
	/// </summary>
	public void SetFeedBonus(GameObject objBonus, int iGp)
	{
		objBonus.transform.position = Camera.main.transform.position + objBonus.transform.position;
		objBonus.GetComponent<TextMesh>().text = "+" + iGp.ToString() + " Gp";
	}

	/// <summary>
	/// Shows the button's Bonus mark while today's Facebook bonus is open.
	/// </summary>
	public void SetFaceBook(GameObject objButton)
	{
		SetView(objButton.transform.FindChild("Bonus").gameObject, !HasFacebookDayBonus);
	}

	/// <summary>
	/// Shows the button's Bonus mark while today's Twitter bonus is open and bOn asks for it.
	/// </summary>
	public void SetTwitter(GameObject objButton, bool bOn)
	{
		SetView(objButton.transform.FindChild("Bonus").gameObject, bOn && !HasTwitterDayBonus);
	}
	#endregion

	#region .. [Achievements] ..
	/// <summary>
	/// The achievements of a kind: GameSetting's ids with the counts that clear them.
	/// </summary>
	public SCOUNT[] GetAchieveData(ACHIEVEMENT_TYPE eType)
	{
		GameSetting gs = GameSetting.instance;
		string[][] arrIds = {gs.ACHIEVEMENT_TOTALKILL, gs.ACHIEVEMENT_HEADSHOT, gs.ACHIEVEMENT_HEADSHOTCOMBO,
			gs.ACHIEVEMENT_HELLWAVEKILL, gs.ACHIEVEMENT_SRANK, gs.ACHIEVEMENT_GUNCOLLECT, gs.ACHIEVEMENT_GUNMASTER};
		string[] arrId = arrIds[(int)eType];
		int[] arrCount = m_dicAchieveCount[eType.ToString()];

		SCOUNT[] arrData = new SCOUNT[arrId.Length];
		for (int i = 0; i < arrId.Length; i++)
			arrData[i] = new SCOUNT(arrId[i], arrCount[i]);
		return arrData;
	}

	/// <summary>
	/// The gun-collect count newly reached by the guns bought (cleared and reported), else 0.
	/// </summary>
	public int ReportGunCollect(int iPurchaseCount)
	{
		int iReached = 0;
		foreach (SCOUNT sCount in GetAchieveData(ACHIEVEMENT_TYPE.ACHIEVEMENT_GUNCOLLECT))
		{
			if (sCount.iCount <= iPurchaseCount && !sCount.IsClear())
			{
				sCount.Clear();
				LeaderBoardManager.instance.ReportAchievement(sCount.strId, 100);
				iReached = sCount.iCount;
			}
		}
		return iReached;
	}
	#endregion
}
