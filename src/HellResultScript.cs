/*
 * Builds the hell-wave result screen: it shows kills, wave and level, keeps a local top-100 kill
 * table in PlayerPrefs, asks the leaderboard for the world rank, and handles taps for retry, quit,
 * store and social sharing. Start fills the texts and then takes one of two branches. Coming back
 * from the store it only redraws the saved state. Otherwise it merges this run into the saved
 * ranking and queues result popups in m_arrPopUp, which SetPopUp shows in a fixed order while this
 * script is disabled. Social and leaderboard results come back through static events that are
 * subscribed in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HellResultScript : MonoBehaviour
{
	/// <summary>
	/// Length of the saved local ranking and the number of rank rows drawn on the left panel.
	/// </summary>
	private const int MAX_PRIVATE_RANK = 100;
	private const int MAX_WORLD_RANK = 100;
	/// <summary>
	/// Rank rows that fit on screen; a rank index at or past this value makes SetPrivatePositon
	/// scroll the list.
	/// </summary>
	private const int MAX_VIEW_RANK = 7;
	/// <summary>
	/// Vertical spacing between rank rows; being negative, row n sits lower than row n-1 by 44
	/// units.
	/// </summary>
	private const float HEIGHT_RANK = -44.0f;
    
    public PopUpManager	m_objPopUpManager = null;
    
    public GameObject m_objObjective =null;
    
    public GameObject m_objPopUpMedal = null;
    
    public GameObject m_objPopUpReward = null;
    
    public GameObject m_objPopUpObjective = null;
    
    /// <summary>
    /// Queue of pending popups keyed by "Objective", "Medal", "Daily" or "Reward"; each key is
    /// added only if absent, so a popup can be pending at most once. The bool values are never
    /// read.
    /// </summary>
    private Dictionary<string,bool> m_arrPopUp = new Dictionary<string, bool>();
    
	private System.Collections.ArrayList m_arrObjective    = null;
	private GameObject					 m_objPrivateRankList = null;
	private GameObject					 m_objWorldRankList = null;
	
	/// <summary>
	/// Local ranking of kill counts kept in descending order after SetPrivateRank; it is replaced
	/// by the array loaded from PlayerPrefs in SetRank.
	/// </summary>
	private int[]	m_arrRank = new int[MAX_PRIVATE_RANK];
	/// <summary>
	/// Zero-based index of this run's score in m_arrRank. SetRank resets it to 100, so if no row
	/// matches, no row gets the highlight bar.
	/// </summary>
	private int		m_iMyPrivateRank = 0;
	private int		m_iMyWorldRank = 0;
	private int     m_iWorldRankCount = 0;
	

	public GameObject				m_objTextPrivateRank		= null;
	public GameObject				m_objTextPrivateKilled		= null;
	public GameObject				m_objTextWorldRank			= null;
	public GameObject				m_objTextWorldKilled		= null;
	
	
	private GameObject				m_objBackLeft				= null;
	private GameObject				m_objBackRight				= null;
	private GameObject				m_objBarUp					= null;
	private GameObject				m_objBarLow					= null;
	private GameObject				m_objBar					= null;
	private GameObject				m_objPrivateRankBar			= null;
	private GameObject 				m_objWorldRankBar			= null;
	private GameObject 				m_objFaceBook				= null;
    private GameObject 				m_objTwitter				= null;
    //feed bonus
    public GameObject               m_objFeedBonus              = null;
	
	private Vector3					m_vFirst					= new Vector3(423.0f,60.0f,-2.0f);
	
	public  AudioClip               m_sndSelect					= null;
	public	AudioClip				m_sndResult					= null;
    public  AudioClip               m_sndSns                    = null;
       

	private bool					m_bStartGauge				= false;
	private float					m_fGaugeAni					= 0.0f;
	/// <summary>
	/// Reference x scale of the experience bar, captured from the bar's scale when SetBarGauge
	/// runs; UpdateGauge multiplies it by the animated fill.
	/// </summary>
	private float					m_fRefGauge					= 0.0f;
	/// <summary>
	/// Seconds the gauge animation takes to fill, whatever the target fill is.
	/// </summary>
	public float					m_fGaugeTime				= 0.5f;

    //Test
    public bool m_bTest = false;

    public bool bTestDaily = false;
    public bool bTestMedal = false;
    public bool bTestObjective = false;
    public bool bTestHellReward = false;
    public bool bTestObjectivePopUp = false;
    

	
	private bool					m_bGradeEffect				= false;
	  
	
	private	int						m_iAfterExp					= 0;



	/// <summary>
	/// Resets time scale so the screen runs at normal speed, and loads the objective list for the
	/// previous set (Set - 1).
	/// </summary>
	private void Init()
	{
		Time.timeScale = 1.0f;
		m_bStartGauge = false;
        //get objective
        m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set-1, -1);
	
	}
	
	/// <summary>
	/// In test mode with m_bTest on, this overrides the current wave and kill count once with fixed
	/// values. Clearing m_bTest stops the override from repeating.
	/// </summary>
	private void Test()
	{
		if(GameManager.instance.Test()==true && m_bTest==true)
		{
            m_bTest = false;
			GameManager.instance.CurrentHellWave = 3;
			GameManager.instance.CurrentHellWaveMaxKill = 19;
		}
		
	}
    

   /// <summary>
   /// Shows the level and bar for the current experience. The bar is scaled by the level rate of
   /// (int)m_fGaugeAni, which is still 0 at this point in Start.
   /// </summary>
   private void SetTitleRank()
   {
        m_iAfterExp = GameManager.instance.UserExp;
		
		SetLevelView(m_iAfterExp);
        SetBarGauge((int)m_fGaugeAni);
		
		GameManager.instance.UserExp = m_iAfterExp;	
   }
	
	
	/// <summary>
	/// Every handler added here is removed in OnDisable; the two lists must stay in step, or a
	/// destroyed screen would still receive the static callbacks.
	/// </summary>
	private void OnEnable()
	{
		GameCenterManager.scoresForPlayerIdLoaded += SetRank;
        SocialNetworkingManager.facebookDialogCompleted += CompleteFaceBookFeed;
        SocialNetworkingManager.twitterPost += CompleteTwitterFeed;
        FacebookManager.dialogCompletedEvent += RequestSucceededFacebook;
        TwitterAndroidManager.requestSucceededEvent += RequestSucceededTwitter;
	}


	private void OnDisable()
	{
		// Records this screen as the previous scene for whichever scene loads next.
		GameSetting.instance.S_PRESCENE = GameSetting.S_HELLRESULT;
        GameCenterManager.scoresForPlayerIdLoaded-= SetRank;
        SocialNetworkingManager.facebookDialogCompleted -= CompleteFaceBookFeed;
        SocialNetworkingManager.twitterPost -= CompleteTwitterFeed;
        FacebookManager.dialogCompletedEvent -= RequestSucceededFacebook;
        TwitterAndroidManager.requestSucceededEvent -= RequestSucceededTwitter;
	}

    private void CompleteFaceBookFeed()
    {   
        SuccccesFacebook();
    }

    private void CompleteTwitterFeed()
    {
        SuccesTwitter();
    }

    private void RequestSucceededFacebook()
    {
        SuccccesFacebook();
    }

    private void RequestSucceededTwitter(object response)
    {
        SuccesTwitter();
    }

    /// <summary>
    /// Shared completion path for both Facebook events. On the first share of the day it spawns a
    /// bonus display for two seconds; otherwise it only plays the share sound. Either way it marks
    /// the feed done and refreshes the button.
    /// </summary>
    private void SuccccesFacebook()
    {
        if (GameManager.instance.HasFacebookDayBonus == false)
        {
            GameObject objFeedBonus = (GameObject)Instantiate(m_objFeedBonus);
            GameManager.instance.SetFeedBonus(objFeedBonus, GameManager.instance.GetFaceBookBonus());
            Destroy(objFeedBonus, 2.0f);
        }
        else
        {
            audio.clip = m_sndSns;
            audio.Play();
        }
        GameManager.instance.CompleteFaceBookFeed();
        GameManager.instance.SetFaceBook(m_objFaceBook);
    }

    /// <summary>
    /// Same flow as the Facebook path, using the Twitter bonus and the Twitter button.
    /// </summary>
    private void SuccesTwitter()
    {
        if (GameManager.instance.HasTwitterDayBonus == false)
        {
            GameObject objFeedBonus = (GameObject)Instantiate(m_objFeedBonus);
            GameManager.instance.SetFeedBonus(objFeedBonus, GameManager.instance.GetTwitterBonus());
            Destroy(objFeedBonus, 2.0f);

        }
        else
        {
            audio.clip = m_sndSns;
            audio.Play();
        }
        GameManager.instance.CompleteTwitterFeed();
        GameManager.instance.SetTwitter(m_objTwitter, true);
    }

	private void FadeIn()
	{
		CameraFade camFade = GetComponent<CameraFade>();
		camFade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
		camFade.StartFade(GameSetting.instance.FADE_END,1.5f);
	}
	
	/// <summary>
	/// SetObject must run before SetTitle and every later step, because they all look up children
	/// through m_objBarUp and the other cached objects.
	/// </summary>
	private void Start()
	{
		Init();
		Test();
		SetObject();
		SetTitle();
		
        GameManager.instance.SetFaceBook(m_objFaceBook);
        GameManager.instance.SetTwitter(m_objTwitter, true);
      
        //store
        if( GameSetting.instance.S_PRESCENE == GameSetting.S_STORE )
		{
			this.animation.Play("UI_resulthell_default");
            m_iAfterExp = GameManager.instance.UserExp;

            SetLevelView(m_iAfterExp);
            // Here the bar is scaled by the level rate of the real experience value, unlike the
            // normal branch.
            SetBarGauge(m_iAfterExp);

			StartPass();
		}
		//normal result
		else
		{
			SetTitleRank();
			
			SetPrivateRank();
			
			this.animation.Play("UI_resulthell");
		
			StartAllCheck();
		}
	}
	
	/// <summary>
	/// The order matters: the objective, test and daily checks fill m_arrPopUp before SetPopUp
	/// consumes it.
	/// </summary>
	private void StartAllCheck()
	{	
		SetObjective();
		
		TestPopUp();
		
		SetDaily();
		
		SetPopUp();
	}

    /// <summary>
    /// Redraw path for a store return: SetRank only loads the saved table without inserting this
    /// run, then the world rank and the rank rows are drawn from it.
    /// </summary>
    private void StartPass()
    {
        //wave
        //Text_Killed
        ExText objText1 = m_objBarUp.transform.FindChild("Text_Killed").GetComponent<ExText>();
        objText1.SetText(GameManager.instance.CurrentHellWaveMaxKill.ToString() + " " + Language.Get("resulthell_killed"));

        //Text_Wave
        ExText objText2 = m_objBarUp.transform.FindChild("Text_Wave").GetComponent<ExText>();
        objText2.SetText(Language.Get("resulthell_wave") + " " + GameManager.instance.CurrentHellWave.ToString());

        SetRank();

		SetWorldRank();
		
		ViewPrivatePosition();
    }

    /// <summary>
    /// The medal is queued only when every objective of the current set succeeded and that group
    /// has no medal yet; an empty objective list queues none.
    /// </summary>
    private void SetObjective()
    {
        m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);


        // Starts false for an empty list, so no medal without objectives; any failed objective
        // then clears it.
        bool bMedal = 0 < m_arrObjective.Count;
        for (int i = 0; i < m_arrObjective.Count; ++i)
        {

            ObjectiveData objObjective = (ObjectiveData)m_arrObjective[i];
            if (objObjective.Success == false)
            {
                bMedal = false;
            }
        }
        if (bMedal == true)
        {
            int iSet = GameManager.instance.Set - 1;
            int iGroupNum = GameManager.instance.GetCurrentGroupNum(iSet);
            //check medal
            if (GameManager.instance.HasMedal(iSet, iGroupNum) == false && m_arrPopUp.ContainsKey("Medal") == false)
            {
                m_arrPopUp.Add("Medal", true);
            }
        }
        //set objective clear
        if (GameSetting.instance.OBJECTIVE_CLEAR == true)
        {
            if (m_arrPopUp.ContainsKey("Objective") == false)
            {
                m_arrPopUp.Add("Objective", true);
            }
            GameSetting.instance.OBJECTIVE_CLEAR = false;
        }
    }
    
    /// <summary>
    /// The level icon texture is loaded from Resources by level id; for example, id 3 loads
    /// "Textures/Level/Level_3".
    /// </summary>
    private void SetLevelView(int iExp)
    {
        Level objLevel = GameManager.instance.GetLevel(iExp);
        //Text_Lv
        ExText objText = m_objBarUp.transform.FindChild("Text_Lv").GetComponent<ExText>();
        objText.SetText(Language.Get(objLevel.strLevel));

        //get texture
        GameObject objLevelIcon = m_objBarUp.transform.FindChild("UI_icon").gameObject;
        string strTextureName = "Textures/Level/Level_" + objLevel.iId.ToString();
        Texture2D sTexture = (Texture2D)Resources.Load(strTextureName);
        objLevelIcon.renderer.material.mainTexture = sTexture;

    }

    /// <summary>
    /// The bar is scaled from its current x scale, so the result is the current scale times the
    /// level rate (for example, scale 2.0 and rate 0.25 give 0.5).
    /// </summary>
    private void SetBarGauge(int iExp)
    {
        m_fRefGauge = m_objBar.transform.localScale.x;
        //scale
        Vector3 vScale = m_objBar.transform.localScale;
        vScale.x = m_fRefGauge * GameManager.instance.LevelRate(iExp);
        m_objBar.transform.localScale = vScale;	
    }

    /// <summary>
    /// Caches child objects by their hierarchy names; FindChild returns null for a missing name,
    /// and the .gameObject access would then throw.
    /// </summary>
    private void SetObject()
	{
		
		m_objBackLeft					= transform.FindChild("back1").gameObject;
		m_objBackRight					= transform.FindChild("back2").gameObject;
		m_objBarUp						= transform.FindChild("Bar_Upper").gameObject;
		m_objBar						= m_objBarUp.transform.FindChild("UI_result_exp").gameObject;
		m_objPrivateRankList			= m_objBackLeft.transform.FindChild("TextRank").gameObject;
		m_objPrivateRankBar				= m_objPrivateRankList.transform.FindChild("YourRankBar").gameObject;
        m_objFaceBook = m_objBackRight.transform.FindChild("Facebook").gameObject;
        m_objTwitter = m_objBackRight.transform.FindChild("Twitter").gameObject;
	}

    private void SetTitle()
	{
        //wave
        //Text_Killed
        ExText objText1 = m_objBarUp.transform.FindChild("Text_Killed").GetComponent<ExText>();
        objText1.SetText(GameManager.instance.CurrentHellWaveMaxKill.ToString() + " " + Language.Get("resulthell_killed"));

        //Text_Wave
        ExText objText2 = m_objBarUp.transform.FindChild("Text_Wave").GetComponent<ExText>();
        objText2.SetText( Language.Get("resulthell_wave") + " " + GameManager.instance.CurrentHellWave.ToString());


        
        //Reward
        if( 0 < GameManager.instance.HellClearBonusGp(GameManager.instance.CurrentHellKill))
        {
            
            if (m_arrPopUp.ContainsKey("Reward") == false)
            {
                m_arrPopUp.Add("Reward", true);
            }
        }
	}
	
    private void StartGaugeAnimation()
    {
         m_bStartGauge = true;
         m_fGaugeAni = 0.0f;
    }

	
	
	
	/// <summary>
	/// Loads the saved ranking and creates a table of 100 zeros on first use, so later indexing up
	/// to 99 always has data.
	/// </summary>
	void SetRank()
	{
		m_iMyPrivateRank = MAX_PRIVATE_RANK;

		if (PlayerPrefs.HasKey("PrivateAllRank") == false)
		{
			for (int i = 0; i < MAX_PRIVATE_RANK; ++i)
			{
				m_arrRank[i] = 0;
			}

			PlayerPrefsX.SetIntArray("PrivateAllRank", m_arrRank);
			
		}

		m_arrRank = PlayerPrefsX.GetIntArray("PrivateAllRank");

	}
	

	
	/// <summary>
	/// Merges this run into the ranking. Example: saved [50,40,30,0,...], this run 45, best 50. The
	/// list holds 45 followed by the 100 saved values; 50 is already present, so the best is not
	/// appended. After a descending sort it reads 50,45,40,30,0,... and the first 100 are kept,
	/// dropping the last 0.
	/// </summary>
	private void SetPrivateRank()
	{
		SetRank();
		
		ArrayList sortRankList = new ArrayList();
		
		sortRankList.Add(GameManager.instance.CurrentHellWaveMaxKill);
		
		for (int iLoopCount = 0; iLoopCount < MAX_PRIVATE_RANK; ++iLoopCount)
		{
			sortRankList.Add(m_arrRank[iLoopCount]);
		}
		
		bool bAlreadyCheck = false;
		
		foreach (int iRank in sortRankList)
		{
			// The stored best is appended only if no list entry equals it, so it stays in the
			// table even after it has fallen off the saved copy.
			if (iRank == GameManager.instance.HellWaveMaxKill)
			{
				bAlreadyCheck = true;
				break;
			}
		}
		
		if (!bAlreadyCheck)
		{
			sortRankList.Add(GameManager.instance.HellWaveMaxKill);
		}
		

		// ArrayList.Sort is ascending, and Reverse makes it descending. Equal scores stay as
		// separate entries.
		sortRankList.Sort();

        sortRankList.Reverse();


		for (int iIndex = 0; iIndex < MAX_PRIVATE_RANK; ++iIndex)
		{
			m_arrRank[iIndex] = (int)sortRankList[iIndex];
		}
		
		//	save
		GameManager.instance.HellWaveMaxKill = m_arrRank[0];
		
		PlayerPrefsX.SetIntArray("PrivateAllRank", m_arrRank);
		
		
		ViewPrivatePosition();
	}
	
	/// <summary>
	/// Finds the first row whose score equals this run's kills. With duplicates this is the highest
	/// such row. It then instantiates 100 rank and kill texts under the list object.
	/// </summary>
	private void ViewPrivatePosition()
	{
		
		for (int i = 0; i < MAX_PRIVATE_RANK; ++i)
		{
			if (m_arrRank[i] == GameManager.instance.CurrentHellWaveMaxKill)
			{
				m_iMyPrivateRank = i;
				break;
			}
		}
		
		//tile systerm
		for (int iLoop = 0; iLoop < MAX_PRIVATE_RANK; ++iLoop)
		{
			GameObject objText = (GameObject)Instantiate(m_objTextPrivateRank);
			objText.transform.parent = m_objPrivateRankList.transform;
			// Row i sits at y = 60 - 44*i; for example, row 2 is at -28 for the rank text and at 1
			// for the kill text.
			objText.transform.localPosition = new Vector3(133.0f, 60.0f + HEIGHT_RANK * iLoop);
            objText.transform.localScale = new Vector3(7.4f, 7.6f, 1.0f);
			
			int iRank = iLoop + 1;
            objText.GetComponent<TextMesh>().text = iRank.ToString() + GameSetting.instance.GetRankString(iRank);
            
            GameObject objKilledText = (GameObject)Instantiate(m_objTextPrivateKilled);
			objKilledText.transform.parent = m_objPrivateRankList.transform;
			objKilledText.transform.localPosition = new Vector3(423.0f, 89.0f + HEIGHT_RANK * iLoop);
			objKilledText.transform.localScale = new Vector3(39.5f, 40.0f, 1.0f);
			
			
			// Only the top row is tinted.
			if (iRank == 1)
			{
				objKilledText.renderer.material.color = new Color(1.0f, 0.5f, 0.5f);
			}
			
			// The highlight bar is re-parented onto this run's row, so it scrolls with the list.
			if (m_iMyPrivateRank == iLoop)
			{
				m_objPrivateRankBar.transform.parent = objKilledText.transform;
				m_objPrivateRankBar.transform.localPosition = new Vector3(-3.5f, -0.1f, 1.0f);
			}

            objKilledText.GetComponent<ExText>().SetText(m_arrRank[iLoop].ToString() + " " + Language.Get("resulthell_killed"));
			
		}

		SetPrivatePositon();
	}
	
	/// <summary>
	/// Scrolls the list so this run's row is visible. Example: index 9 gives (9+1-7)*44 = 132 units
	/// upward. Indices 0 to 6 add a zero vector, leaving the list in place.
	/// </summary>
	private void SetPrivatePositon()
	{
		if(MAX_VIEW_RANK > m_iMyPrivateRank)
		{
			m_objPrivateRankList.transform.localPosition += new Vector3(0.0f, 0.0f);
		}
		else
		{
			m_objPrivateRankList.transform.localPosition += new Vector3(0.0f, (m_iMyPrivateRank + 1 - MAX_VIEW_RANK) * Mathf.Abs( HEIGHT_RANK));
		}
	}
	
	
	/// <summary>
	/// Requests the stored high score only on iPhone when logged in. The answer arrives later
	/// through GameCenterManager.scoresForPlayerIdLoaded into SetRank(List&lt;GameCenterScore&gt;).
	/// </summary>
	protected IEnumerator GetRank()
	{
        if (LeaderBoardManager.instance.IsUserLogIn() == true)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                LeaderBoardManager.instance.GetHighScore(GameSetting.instance.LEADERBOARD_HELLMAXKILL);
            }
        }

		yield return null;
	}
	
	/// <summary>
	/// When logged in it shows a connecting message and starts the request. When logged out, iPhone
	/// shows a not-connected message and other platforms hide it; the rank, kills and leaderboard
	/// button are hidden in both cases.
	/// </summary>
	private void SetWorldRank()
	{
        if (LeaderBoardManager.instance.IsUserLogIn() == true)
        {
            //ok
            m_objBackRight.transform.FindChild("Text_ComingSoon").active = false;

            //get rank
            ExText objText = m_objBackRight.transform.FindChild("Text_InternetConection").GetComponent<ExText>();
            objText.SetText(Language.Get("resulthell_internetconnecting"));
            //rank
            ExText objKilled = m_objBackRight.transform.FindChild("TextWorldKilled").GetComponent<ExText>();
            objKilled.SetText("");
            
            StartCoroutine(GetRank());
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                ExText objText = m_objBackRight.transform.FindChild("Text_InternetConection").GetComponent<ExText>();
                objText.SetText(Language.Get("resulthell_internetNotConnecting"));
            }
            else
            {
                m_objBackRight.transform.FindChild("Text_InternetConection").active = false;
            }

            m_objBackRight.transform.FindChild("TextWorldRank").active = false;
            m_objBackRight.transform.FindChild("TextWorldKilled").active = false;
            //leader
            m_objBackRight.transform.FindChild("LeaderBoard").active = false;

        }
		
	}

    /// <summary>
    /// Leaderboard callback: only scores in the hell max-kill category update the panel. The kill
    /// text uses the local best, not a value from the score.
    /// </summary>
    private void SetRank(List<GameCenterScore> scores)
    {

        foreach (GameCenterScore score in scores)
        {
            
            if (GameSetting.instance.LEADERBOARD_HELLMAXKILL == score.category)
            {
                m_objBackRight.transform.FindChild("Text_InternetConection").active = false;

                ExText objText = m_objBackRight.transform.FindChild("TextWorldRank").GetComponent<ExText>();
                ExText objKilled = m_objBackRight.transform.FindChild("TextWorldKilled").GetComponent<ExText>();
                
                objText.SetText(score.rank.ToString() + GameSetting.instance.GetRankString(score.rank));
                objKilled.SetText(GameManager.instance.HellWaveMaxKill.ToString() + " killed");
            }
     
        }

    }
	
	/// <summary>
	/// Pauses or resumes this screen: it toggles the script's Update, its view and its animation.
	/// It is used while a popup or scene change takes over.
	/// </summary>
	private void SetScript( bool bOn)
	{

		enabled = bOn;
		
		if(bOn==true)
		{
			GameManager.instance.SetView(gameObject,true);
		
			if(m_bGradeEffect==true)
			m_objBarUp.transform.FindChild("GradeParticle").active = true;
		
			this.animation.Play();
		}
		else
		{

			this.animation.Stop();

			GameManager.instance.SetView(gameObject,false);

		}
		
	}

    /// <summary>
    /// Shows at most one queued popup per call, in the order Objective, Medal, Daily, Reward, and
    /// removes that key. When the queue is empty it re-enables the screen, plays the result sound
    /// and starts the world rank lookup.
    /// </summary>
    private void SetPopUp()
    {
        if (0 < m_arrPopUp.Count)
        {
            if (m_arrPopUp.ContainsKey("Objective") == true)
            {
                m_objPopUpObjective.SendMessage("SetControl", gameObject);
                m_objPopUpObjective.SendMessage("SetScript", true);
                SetScript(false);
                //remove
                m_arrPopUp.Remove("Objective");
            }
            else if (m_arrPopUp.ContainsKey("Medal") == true)
            {
                m_objPopUpMedal.SendMessage("SetControl", gameObject);
                m_objPopUpMedal.SendMessage("SetScript", true);
                SetScript(false);
                //remove
                m_arrPopUp.Remove("Medal");

                //get gp
                ObjectiveData objObjective = (ObjectiveData)m_arrObjective[0];
                if (0 < objObjective.iGp)
                {
                    GameManager.instance.Gp = GameManager.instance.Gp + objObjective.iGp;
                }
                else if (0 < objObjective.iExp)
                {
                	GameManager.instance.UserExp = GameManager.instance.UserExp + objObjective.iExp;
                }
            }
            else if (m_arrPopUp.ContainsKey("Daily") == true)
            {
                m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_DAILYQUESTRESULT, gameObject, string.Empty);
                SetScript(false);
                //remove
                m_arrPopUp.Remove("Daily");

            }
            else if (m_arrPopUp.ContainsKey("Reward") == true)
            {
                m_objPopUpReward.SendMessage("SetControl", gameObject);
                m_objPopUpReward.SendMessage("SetScript", true);
                SetScript(false);
                //remove
                m_arrPopUp.Remove("Reward");
            }
        }
        else
        {
            SetScript(true);

            audio.clip = m_sndResult;
            audio.Play();

            SetWorldRank();
                        
            //feed setting
            GameManager.instance.SetFaceBook(m_objFaceBook);
            GameManager.instance.SetTwitter(m_objTwitter, true);
        }

    }

    /// <summary>
    /// Queues the daily result once when today's kill total has crossed the 300, 600 or 1000 mark
    /// since the last recorded total. Example: a total that was 550 and is now 620 crosses 600. A
    /// total that goes from 250 to 1100 crosses all three marks but still queues one popup.
    /// </summary>
    private void SetDaily()
    {
        if (m_arrPopUp.ContainsKey("Daily") == false)
        {
            //check day
            GameManager.instance.DailyQuestDayCheck();


            //Daily Check
            int iToday = GameManager.instance.TodayTotalKill;
            int iBefore = GameManager.instance.BeforTodayTotalKill;
            int iEasyMode = 300;
            int iNormalMode = 600;
            int iHardMode = 1000;

            if (iToday >= iHardMode && iBefore < iHardMode)
            {
                m_arrPopUp.Add("Daily", true);
            }
            else if (iToday >= iNormalMode && iBefore < iNormalMode)
            {
                m_arrPopUp.Add("Daily", true);
            }
            else if (iToday >= iEasyMode && iBefore < iEasyMode)
            {
                m_arrPopUp.Add("Daily", true);
            }
            //log
            GameManager.instance.BeforTodayTotalKill = iToday;
        }
    }


    /// <summary>
    /// Test-mode switches force popups into the queue. The reward switch also overrides the kill
    /// count, which happens after SetPrivateRank has already saved the ranking.
    /// </summary>
    private void TestPopUp()
    {
        if (GameManager.instance.Test() == true)
        {
            //test
            if (bTestObjectivePopUp == true && m_arrPopUp.ContainsKey("Objective") == false)
            {
                m_arrPopUp.Add("Objective", true);
            }

            //test
            if (bTestDaily == true && m_arrPopUp.ContainsKey("Daily") == false)
            {
                m_arrPopUp.Add("Daily", true);
            }
            //test
            if (bTestMedal == true && m_arrPopUp.ContainsKey("Medal") == false)
            {
                m_arrPopUp.Add("Medal", true);
            }

            if (bTestHellReward == true)
            {
                GameManager.instance.CurrentHellWaveMaxKill = 30000;

                if (m_arrPopUp.ContainsKey("Reward") == false)
                {
                    m_arrPopUp.Add("Reward", true);
                }
            }
            if (bTestObjective == true)
            {
                m_objObjective.SendMessage("NotificationObjective", "TestObjective");
            }
        }



    }
	
	/// <summary>
	/// Grows m_fGaugeAni toward the level rate at a constant speed. Example: a rate of 0.6 over 0.5
	/// s gives 1.2 per second, about 0.02 per frame at 60 fps, and it clamps at 0.6 and stops.
	/// </summary>
	private void UpdateGauge()
	{
		if(m_bStartGauge==true)
		{
			float fGage = GameManager.instance.LevelRate(m_iAfterExp);
			//speed perSecond
			float fSpeed = fGage / m_fGaugeTime;

			m_fGaugeAni = m_fGaugeAni + (fSpeed * Time.deltaTime);
			
			if( fGage <= m_fGaugeAni)
			{
				m_fGaugeAni = fGage;		
				m_bStartGauge = false;
			}
			
			//scale
			Vector3 vScale = m_objBar.transform.localScale;
			vScale.x = m_fRefGauge * m_fGaugeAni;
			m_objBar.transform.localScale = vScale;	
		}
	}

	/// <summary>
	/// Clamps the list's scroll offset to the range 0 to 4092 on y so dragging cannot move it past
	/// either end.
	/// </summary>
	void SetPrivateRankPostion(Vector3 vPos)
	{
		if (0.0f > vPos.y)
		{
			vPos.y = 0.0f;
		}
		
		float fMax = 4092.0f;
		
		if (fMax < vPos.y)
		{
			vPos.y = fMax;
		}
		
		m_objPrivateRankList.transform.localPosition = vPos;
	}
	
	private void StarNextLevel( string strNextScene)
	{
		StartCoroutine(NextLevel(strNextScene));
	}
	
	/// <summary>
	/// Pauses the screen, fades out and loads the next scene asynchronously; this coroutine runs
	/// until loading completes.
	/// </summary>
	protected IEnumerator NextLevel(string strScene)
	{

		SetScript(false);
		CameraFade camFade = GetComponent<CameraFade>();
		camFade.StartFade(GameSetting.instance.FADE_START, GameSetting.FADE_TIME);
		yield return Application.LoadLevelAsync(strScene);
	}

	void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		StarNextLevel(GameSetting.S_MISSION);
	}

	
	void Update()
	{
        // Escape (the Android back key) quits to the mission scene and skips touch handling for
        // that frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }
        else
        {
			UpdateGauge();
		
			if (iPhoneToMouse.touchCount > 0)
			{
				iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);

				if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				{
					// Only drags on the left half of the screen scroll the private ranking, at
					// twice the finger movement.
					if (Screen.width / 2 > touch.position.x)
					{
						Vector3 vPrivatePos = m_objPrivateRankList.transform.localPosition;
						
						vPrivatePos.y += touch.deltaPosition.y * 2;
                        
						SetPrivateRankPostion(vPrivatePos);
					}
				}

				// Buttons act on touch release, picked by a physics raycast and matched by the
				// name of the hit object.
				if(touch.phase == TouchPhase.Ended )
				{
					RaycastHit hit ;

					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					 
					if (Physics.Raycast(ray, out hit))
					{
						//Resume
                         if (hit.collider.gameObject.name == "Revenge")
                        {
							audio.clip = m_sndSelect;
							audio.Play();
                            StarNextLevel(GameSetting.instance.SCENE_GAME);
                        }
						//Quit
						if (hit.collider.gameObject.name == "Quit")
						{
							Quit();
						}


						if (hit.collider.gameObject.name == "Store")
						{
							audio.clip = m_sndSelect;
							audio.Play();
							StarNextLevel(GameSetting.S_STORE);
							
						}
						
						//LeaderBoard
						if (hit.collider.gameObject.name == "LeaderBoard")
						{
							audio.clip = m_sndSelect;
							audio.Play();
							LeaderBoardManager.instance.ShowLeaderBoard();
						}

                        //share twitter,facebook
						
                        if (hit.collider.gameObject.name == "Facebook")
                        {
                            audio.clip = m_sndSelect;
                            audio.Play();

                            string strName = "Hell Wave Score";
                            string strMessage = "I Killed " + GameManager.instance.CurrentHellWaveMaxKill.ToString() + " Zombies in the Hell Wave!";
                            string strWave = "Cleared Wave: " + GameManager.instance.CurrentHellWave.ToString();

                            GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_HELL, strName, strMessage, strWave);
                            // In test mode the share is treated as completed at once, without
                            // waiting for the platform callback.
                            if (GameManager.instance.Test() == true)
                            {
                                CompleteFaceBookFeed();
                            }
                        }
                        if (hit.collider.gameObject.name == "Twitter")
                        {
                            audio.clip = m_sndSelect;
                            audio.Play();
                            string strMessage = "I Killed " + GameManager.instance.CurrentHellWaveMaxKill.ToString() + " Zombies in the Hell Wave!";

                            GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_HELL, strMessage);

                            if (GameManager.instance.Test() == true)
                            {
                                CompleteTwitterFeed();
                            }
                        }
					}
				}
			}
		}
	}

}
