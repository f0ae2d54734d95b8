/*
 * Drives the mission-select screen. Start fades in, loads the background for the current set,
 * builds one slot per stage across pages of ten and sets up the hell wave panel and the weapon
 * info. It then moves this object to the page of the last stage played and asks for the hell wave
 * rank. It queues the medal and mission-complete popups in m_arrPopUp. SetPopUp shows one queued
 * popup at a time and disables this script until a popup sends SetPopUp back. Update tracks one
 * finger: a short touch is a tap that raycasts to buttons or stage slots, and a longer drag is
 * handed to Scroll and AutoScroll, which snap to a page 480 units wide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 미션 전체 관리 스크립트
public class MissionManagerScript : MonoBehaviour 
{
    /// <summary>
    /// Width of one page of stage slots; positions, scroll targets and page numbers are all
    /// multiples of it.
    /// </summary>
    private const float SCROLL_INTERVAL                 = 480.0f;
    private const float SMALLITEM_INTERVAL              = 28.0f;
    public GameObject m_objSmallItem;
    /// <summary>
    /// Local position of the first small item icon; each further icon sits 28 units to its left.
    /// </summary>
    private Vector3 VSmallITem  = new Vector3(207.5f, 53.5f, 15.0f);
    private Vector3 m_vLeft;                                                //슬롯페이지 왼쪽 끝 위치
    private Vector3 m_vRight;                                               //슬롯페이지 오른쪽 끝 위치
    private Vector3 m_vMove;                                                //손짓할때 슬롯페이지 이동위치
    private Vector3 m_vBasePosition;                                        //슬롯페이지 시작위치
    private bool m_bScroll;                                                 //이동중인가?
    private float m_fScrollSpeed;                                           //스크롤속도
    private float m_fDir;                                                   //이동방향    
    private float m_fTouchTime;                                             //터치시간
    private Vector3 m_vTarget;                                              //이동위치                                                              
    private float m_fTime;
    private float fDeltaX;
    private Vector2 touchPosition;
    /// <summary>
    /// Keys of popups still waiting to be shown, "Medal" or "MissionComplete". Each key is added at
    /// most once and removed when its popup opens.
    /// </summary>
    private Dictionary<string, bool> m_arrPopUp = new Dictionary<string, bool>();   //타입, 팝업포인터
    public AudioClip m_sndSelect;
    public GameObject m_objBar;
    public GameObject m_objBarScroll;
    public GameObject m_objMissionCleared;
    public GameObject m_objMissionPlay;
    public GameObject m_objLock;
    public GameObject m_objPopUpMedal;
    public bool bTestMedal = false;
    public bool bTestComplete = false;    
    /// <summary>
    /// Static so another scene can set it before this scene loads; Start consumes it and clears it.
    /// </summary>
    static public bool m_bMissionCompletePopUp;
    private TextMesh m_txtTotalHellWaveRank;
    private bool m_bTouch;
    private int m_iMissionNum;
    private ArrayList m_arrObjective;

    void MissionBack()
    {
        GameObject objBack = GameObject.Find("UI_mission_back").gameObject;
        // The background texture is chosen by set number, e.g. set 2 loads
        // "Textures/BackGround/MissionBack2".
        string strTexuture = "Textures/BackGround/MissionBack" + GameManager.instance.Set.ToString();
        Texture2D missionbackTex =(Texture2D)Resources.Load(strTexuture);
        objBack.renderer.material.mainTexture = missionbackTex;
    }
   
    void FadeIn()
    {
        CameraFade     camFade      = GetComponent<CameraFade>();    
        // The overlay starts at FADE_START and fades to FADE_END over 1.5 seconds; NextLevel fades
        // back to FADE_START.
        camFade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
        camFade.StartFade(GameSetting.instance.FADE_END, 1.5f);
    }

    void Awake() 
    {
        // AutoScroll and m_fTime are driven by Time.deltaTime, which stays zero at a time scale of
        // 0, so the scale is reset here.
        Time.timeScale = 1;
    }

    void SetMissionHell()
    {
        GameObject objHell = GameObject.Find("UI_mission_hell").gameObject;

        if (Application.platform == RuntimePlatform.Android)
        {
            objHell.transform.position = new Vector3(1680.0f, -192.0f, -50.0f);
        }       

        objHell.transform.position = new Vector3(1710.0f, -192.0f, -50.0f);

        GameManager.instance.SetView(objHell.transform.FindChild("HellRank").gameObject, false);

        TextMesh txtMaxKill = GameObject.Find("Text_NumHell").GetComponent<TextMesh>();
        txtMaxKill.text = GameManager.instance.HellWaveMaxKill.ToString();

        m_txtTotalHellWaveRank = GameObject.Find("Text_Rank").GetComponent<TextMesh>();
        m_txtTotalHellWaveRank.text = string.Empty;        
    }

	// Use this for initialization
	void Start () 
    {	
        FadeIn();
        MissionBack();
        CreateStage();
        SetMissionHell();
               
        GunData cGun = GameManager.instance.GetGunData(string.Empty);
        cGun.LoadKill();

        // 무기
        TextMesh txtWeaponName = GameObject.Find("Text_WeaponName").GetComponent<TextMesh>();
        txtWeaponName.text = GameManager.instance.strGun;

        //레벨
        TextMesh txtLevel = GameObject.Find("Text_NumWeaponLv").GetComponent<TextMesh>();        
        txtLevel.text       = "Lv. " + cGun.Level.ToString() + "/" + cGun.iMaxLevel.ToString();              
     
        //셋트
        ExText txtSet = GameObject.Find("Text_Set").GetComponent<ExText>();
        txtSet.SetText(Language.Get("common_set") + " " + GameManager.instance.Set.ToString());
        
        // 무기 3D
        GameObject objGun = (GameObject)GameObject.Instantiate(Resources.Load("Sim_Guns/" + GameManager.instance.strGun));
        objGun.transform.parent          = GameObject.Find("GunPosition").transform;
        objGun.transform.localPosition    = new Vector3(0,0,0);

        objGun.SendMessage("SetMissionSelectTitle");                        // 타이틀
        objGun.SendMessage("SetName",GameManager.instance.strGun);
        
        //무기 경험치
        GameObject objUI_mission_weaponguage = GameObject.Find("UI_mission_weaponguage").gameObject;
        Vector3 vScale = objUI_mission_weaponguage.transform.localScale;
        // The gauge's width is the prefab width scaled by ExpRate; for example 0.5 halves it.
        vScale.x *= cGun.ExpRate;
        objUI_mission_weaponguage.transform.localScale = vScale;        

        m_bScroll   = false;        
        SetPosition();       
        m_bTouch    = false;   

        //튜토리얼
        if( 1 < GameManager.instance.Set)
        {
            GameObject objTutorial = GameObject.Find("Tutorial").gameObject;
            objTutorial.active = false;         
            GameManager.instance.SetView(objTutorial, false);
        }

        ExText txtConnect = GameObject.Find("Text_Connect").GetComponent<ExText>();
        // The rank text stays empty until SetRank gets a hell wave score; if the user is not
        // logged in, only a status message is shown.
        if (LeaderBoardManager.instance.IsUserLogIn())
        {
            txtConnect.SetText(Language.Get("resulthell_internetconnecting"));
            StartCoroutine(GetRank());
        }
        else
        {   
            if (Application.platform == RuntimePlatform.Android)
            {
                txtConnect.SetText(Language.Get("resulthell_internetNotConnecting"));
            }
            else
            {
                txtConnect.SetText(Language.Get("resulthell_comingsoon"));
            }            
            m_txtTotalHellWaveRank.text = string.Empty; 
        }

        // The flag is cleared once it is queued, so the mission-complete popup appears once per
        // time it is set.
        if (m_bMissionCompletePopUp == true)
        {
            m_arrPopUp.Add("MissionComplete", true);
            m_bMissionCompletePopUp = false;
            m_objBar.SendMessage("SetMedal");
        }

        // SetObjective has to run before SetPopUp, because the medal reward in SetPopUp reads
        // m_arrObjective.
        SetObjective(); 

        TestPopUp();
        // Opens at most one queued popup now; the others wait until the open popup calls SetPopUp
        // again.
        SetPopUp();  // 팝업 2개 동시호출불가 
    }

    protected IEnumerator GetRank()
    {         
        // The high score request is sent only on Android; on other platforms the coroutine just
        // ends after one frame.
        if (LeaderBoardManager.instance.IsUserLogIn() && Application.platform == RuntimePlatform.Android)
        {
            LeaderBoardManager.instance.GetHighScore(GameSetting.instance.LEADERBOARD_HELLMAXKILL);
        }

        yield return null;
    }

    private void SetObjective()
    {
        // Set is 1-based, but objectives are looked up with the 0-based set index.
        m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);

        // The medal is due only when every objective has Success set; an empty objective list has
        // none due.
        bool bMedal = 0 < m_arrObjective.Count;
        for (int i = 0; i < m_arrObjective.Count; i++)
        {
            ObjectiveData data = (ObjectiveData)m_arrObjective[i];
            if (!data.Success)
                bMedal = false;
        }

        if (bMedal == true)
        {
            int iSet = GameManager.instance.Set - 1;
            int iGroup = GameManager.instance.GetCurrentGroupNum(iSet);
            bool bHad = GameManager.instance.HasMedal(iSet, iGroup);

            // The medal is queued only if it has not been earned for this set and group before and
            // is not already waiting.
            if (bHad == false && m_arrPopUp.ContainsKey("Medal") == false)
            {
                m_arrPopUp.Add("Medal", true);
            }
        }
    }

    //팝업 테스트
    private void TestPopUp()
    {
        // Only in test mode, the inspector flags can queue either popup so it can be shown without
        // earning it; ContainsKey stops duplicate keys, which Add would reject.
        if (GameManager.instance.Test()==true)
        {
            if (bTestMedal == true)
            {
                if (m_arrPopUp.ContainsKey("Medal") == false) 
                { m_arrPopUp.Add("Medal", true); }
            }
            if (bTestComplete == true)
            {
                if (m_arrPopUp.ContainsKey("MissionComplete") == false)
                { m_arrPopUp.Add("MissionComplete", true); }
            }            
        }
    }

    //팝업 예약
    private void SetPopUp()
    {
        // With nothing queued, the screen, the bar and its medal display are turned back on; this
        // is also the path taken when the last popup closes.
        if (m_arrPopUp.Count > 0)
        {
            // The medal popup takes priority over mission complete; both remove their key before
            // returning, so the next call moves on to the other.
            if(m_arrPopUp.ContainsKey("Medal") == true)
            {            
                m_objPopUpMedal.SendMessage("SetControl",this.gameObject);
                m_objPopUpMedal.SendMessage("SetScript",true);
                SetScript(false);
                m_objBar.SendMessage("SetScript",false);
                m_arrPopUp.Remove("Medal");

                //보상

                ObjectiveData data = (ObjectiveData)m_arrObjective[0];
                // The reward comes from the first objective only: GP if it has any, otherwise
                // experience, and nothing if both are zero.
                if (0 < data.iGp )
                {
                    GameManager.instance.Gp += data.iGp;
                }
                else if (0 < data.iExp)
                {
                    GameManager.instance.UserExp = GameManager.instance.UserExp + data.iExp;                    
                }
            }
            else if (m_arrPopUp.ContainsKey("MissionComplete") == true)
            {
                // The mission-complete message box is created fresh each time and put under the
                // main camera at z = 10 so it renders in front.
                GameObject objMessagePopUp = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Common/Popup/UI_MessageBox"));
                objMessagePopUp.SendMessage("SetControl",this.gameObject);
                objMessagePopUp.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.MissionClearHellgate,string.Empty);                
                objMessagePopUp.transform.parent = Camera.main.transform;
                objMessagePopUp.transform.localPosition = new Vector3(0,0,10);

                m_objBar.SendMessage("SetScript",false);
                SetScript(false);
                m_arrPopUp.Remove("MissionComplete");    
            }
        }        
        else
        {            
            SetScript(true);
            m_objBar.SendMessage("SetScript",true);
            m_objBar.SendMessage("SetMedal");
        }
    }       

    private void SetPosition()
    {
        m_vLeft  = transform.position;
        m_vRight = m_vLeft;
        // The right limit is three pages past the left edge, so scrolling covers pages 0 to 3.
        m_vRight.x += 3 * SCROLL_INTERVAL;


        // LastStage is 1-based; a value of 0 or below is clamped to the first page.
        int iCurStage = GameManager.instance.LastStage - 1;

        if (0 > iCurStage)
            iCurStage = 0;

        // 10개 스테이지당 1페이지로 이동
        int iMissionPage = iCurStage / 10;

        // For example, LastStage 25 gives stage index 24, page 2, and x moves 960 past the left
        // edge.
        Vector3 vCurPos = transform.position;        
        vCurPos.x += SCROLL_INTERVAL * iMissionPage;
        transform.position = vCurPos;
        m_objBar.SendMessage("SetMove", false);

        m_iMissionNum = iMissionPage;
        m_objBarScroll.SendMessage("SetNum", m_iMissionNum); 
    }

    /// <summary>
    /// Places one icon per call and advances the shared counter through ref. For example, a count
    /// of 2 puts the icon at x = 207.5 - 56 = 151.5 relative to this object.
    /// </summary>
    private void CreateSmallIcon(ref int iCount, int iIconCount, SItem Idata)
    {
        GameObject objSmallItem = (GameObject)Instantiate(m_objSmallItem);
                
        Vector3 SmallPos = VSmallITem;
        SmallPos.x -= iCount * SMALLITEM_INTERVAL;

        objSmallItem.transform.parent = transform;       
        objSmallItem.transform.localPosition = SmallPos;

        objSmallItem.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false,Idata.iType);        
        GameSetting.instance.SetIconCount(Idata, objSmallItem);       
        iCount = iCount + 1;
    }

    void OnEnable()
    {
        // SetScript also changes enabled, so SetRank listens only while the screen is active and
        // not covered by a popup.
        GameCenterManager.scoresForPlayerIdLoaded += SetRank;
    }

    void OnDisable()
    {
        // This runs both when the scene ends and whenever a popup disables the screen, and each
        // time it records the mission screen as the previous scene.
        GameCenterManager.scoresForPlayerIdLoaded -= SetRank;
        GameSetting.instance.S_PRESCENE = GameSetting.S_MISSION;        
    }

    /// <summary>
    /// Only scores in the hell wave leaderboard category are shown; the rank number is followed by
    /// the suffix from GetRankString, and the connecting message is hidden.
    /// </summary>
    private void SetRank(List<GameCenterScore> scores)
    {
        foreach(GameCenterScore score in scores)
        {
            if (GameSetting.instance.LEADERBOARD_HELLMAXKILL == score.category)
            {
                m_txtTotalHellWaveRank.text = score.rank.ToString() + GameSetting.instance.GetRankString(score.rank);
                GameObject.Find("Text_Connect").active = false;       
            }
        }     
    }
    
    void SetScript(bool bOn)
    {
        // Turning the script on rebuilds the ad (destroy, then create); turning it off removes the
        // ad. Because enabled also controls Update, touch input stops while a popup is open.
        enabled = bOn;
        if (bOn == true)
        {
            GameSetting.instance.DestoryAd();
            GameSetting.instance.Ad(35.0f, false);
        }
        else
            GameSetting.instance.DestoryAd();
    }

    void StarNextLevel(string strNextScene) 
    {
        // The progress display is started only when going back to the select scene.
        if (strNextScene == GameSetting.S_SELECT)
            GameSetting.instance.ProgressLoad();

        StartCoroutine( NextLevel(strNextScene) ); 
    }

    protected IEnumerator NextLevel(string strScene)
    {      
        // Input is turned off first, so no tap can start a second load while the fade and the
        // asynchronous load run.
        SetScript(false);
        CameraFade camFade = GetComponent<CameraFade>();
        camFade.StartFade(GameSetting.instance.FADE_START, GameSetting.FADE_TIME);

        yield return Application.LoadLevelAsync(strScene);
    }

    // 미션스테이지 슬롯 생성
    private void CreateStage()
    {                      
        Vector3 CreatePos = new Vector3(59.0f, -162.0f, -50.0f);

        // Stage number that comes right after the last cleared stage seen so far; it starts at 1
        // so that stage 1 is playable when nothing is cleared.
        int iClearCount     = 1;  // 최고 클리어 수

        //1페이지당 10개의 스테이지생성
        for (int i = 0; i < GameSetting.MAX_GAMESTAGE; ++i)
        {   
            // 1 ~ 10 : 0,  11 ~ 20 : 1, 21 ~ 30: 2 페이지
            int iPage = (i / 10);
            // Ten slots per page in two rows of five: i % 5 gives the column and i % 10 at 5 or
            // more selects the lower row.
            int iCol = (i % 5);             // 세로 5줄
            int iRow = (i % 10);            // 가로 2줄

            Vector3 SlotPosition = CreatePos;
            // For example i = 17 gives page 1, column 2 and row slot 7, so x = 59 + 180 + 480 =
            // 719 and y = -162 - 71 = -233.
            SlotPosition.x += iCol * 90.0f + iPage * SCROLL_INTERVAL;              

            if (5 <= iRow)
            {
                SlotPosition.y -= 71.0f;
            }
 
            // Grades are asked for by 1-based stage number and per gun, so each weapon has its own
            // clear progress.
            GRADE   iGrade  = (GRADE)GameManager.instance.GetStgageGrade(GameManager.instance.strGun, i + 1);                  
            GameObject slot;

            if (iGrade == GRADE.GRADE_NON)     //못깬장소        
            {
                slot = (GameObject)Instantiate(m_objMissionPlay, SlotPosition, m_objMissionCleared.transform.rotation);

                // Only the first stage after the last cleared one shows its number; later stages
                // hide the number and get a lock.
                if (iClearCount == i+1)
                {
                    TextMesh txtBlockNum = slot.transform.FindChild("Text_NumArea").GetComponent<TextMesh>();
                    txtBlockNum.text = (i + 1).ToString();
                }
                else if (iClearCount < i+1)
                {
                    slot.transform.FindChild("Text_NumArea").active = false;
                    GameObject objLock = (GameObject)Instantiate(m_objLock);
                    objLock.transform.parent = slot.transform;   
                    objLock.transform.localPosition = new Vector3(0.0f, 10.0f, -1.0f);                   
                }                
            }
            else      //깬장소
            {
                // Slots are built in order, so this only affects the stages after it. For example,
                // if stages 1 and 2 are cleared, stage 3 shows "3" and stages 4 and up are locked.
                iClearCount = i+2;
                slot = (GameObject)Instantiate(m_objMissionCleared, SlotPosition, m_objMissionCleared.transform.rotation);

                //그레이드
                GameObject objGradeUI = slot.transform.FindChild("UI_mission_grade").gameObject;               
                // The grade particle runs only for an S grade.
                slot.transform.FindChild("GradeParticle").gameObject.GetComponent<ParticleEmitter>().enabled = iGrade == GRADE.GRADE_S;
                
                string strTexuture = "Textures/Grade/UI_result_grade" + GameManager.instance.GradeToString(iGrade);
                Texture2D gradeTex =(Texture2D)Resources.Load(strTexuture);

                objGradeUI.renderer.material.mainTexture = gradeTex;

                TextMesh txtMissionNumArea = slot.transform.FindChild("Text_NumArea").GetComponent<TextMesh>();
                txtMissionNumArea.text = (i + 1).ToString();
            }
           
            //미션번호 설정
            slot.SendMessage("SetStage", i+1);
        }           
    }

    private void Scroll()
    {
        // A scroll already in progress is never retargeted; Update also stops sending touches
        // while m_bScroll is set.
        if (m_bScroll == true)
            return;

        m_bScroll   = true;

        // fDistance is how far the position is from a page boundary, and the default direction
        // follows which side of the drag start it was released on.
        float fDistance = Mathf.Abs(transform.position.x - m_vLeft.x) % SCROLL_INTERVAL;

        //스크롤방향
        m_fDir = (transform.position.x > m_vBasePosition.x)?1.0f:-1.0f;

        //빠르게이동하면 강제로 방향을맞춘다
        if ( m_fTime < m_fTouchTime + 0.8f &&  2.0f < fDistance)
        {
            // A release within 0.8 seconds of touch start, more than 2 units from a page boundary,
            // counts as a flick, so the sign of fDeltaX picks the direction instead.
            if ( 0 < fDeltaX)
            {
                m_fDir = 1.0f;
            }
            else
            {
                m_fDir = -1.0f;
            }            
        }
        
        //이동해야할 위치
        m_vTarget = m_vBasePosition;
        if (m_fDir == 1.0f)
        {
            m_vTarget.x += SCROLL_INTERVAL;
        }
        else
        {
            m_vTarget.x -= SCROLL_INTERVAL;
        }
        //맨왼쪽을 넘으면 왼쪽 끝으로 고정
        if (m_vLeft.x > m_vTarget.x)
        {
            // Targets outside the pages are clamped to an edge, and the direction is flipped so
            // that AutoScroll moves back toward it.
            m_vTarget.x = m_vLeft.x;
            m_fDir = 1.0f;
        }
        //맨오른쪽을 넘으면 오른쪽 끝으로 고정
        else if (m_vRight.x < m_vTarget.x)
        {
            m_vTarget.x = m_vRight.x;
            m_fDir = -1.0f;
        }

        // Page index for the scroll indicator, e.g. a target 960 past the left edge is page 2.
        float fPage = (m_vTarget.x - m_vLeft.x) / SCROLL_INTERVAL;
        m_objBarScroll.SendMessage("SetNum", (int)fPage);               

        // The speed is set so that the remaining distance takes SCROLL_MOVETIME. For example, 360
        // units left with a move time of 0.3 gives 1200 units per second.
        m_fScrollSpeed = Mathf.Abs(m_vTarget.x - transform.position.x) / GameSetting.SCROLL_MOVETIME;            
    }

    //자동 슬롯페이지 이동
    private void AutoScroll()
    {            
       

        if (m_bScroll == true)
        {
            Vector3 vCurrentPosition = transform.position;

            vCurrentPosition.x += m_fScrollSpeed * Time.deltaTime * m_fDir;
            // A move that would pass the target snaps onto it and ends the scroll, which lets
            // touch input back in.
            bool bOver = (m_fDir == 1.0f)?(vCurrentPosition.x > m_vTarget.x):(vCurrentPosition.x < m_vTarget.x);
            if (bOver == true)
            {
                m_bScroll = false;
                vCurrentPosition.x = m_vTarget.x;                   
            }
            transform.position = vCurrentPosition;
        }
    }

    void Quit()
    {
        audio.clip = m_sndSelect;
        audio.Play();
        // Escape and the quit button both go back to the select scene.
        StarNextLevel(GameSetting.S_SELECT);
    }

    void Update()
    {               
        if (Input.GetKeyDown(KeyCode.Escape)) 
        {
            Quit();          
            return;
        }
        
        // Touch start times and flick checks are measured on this clock.
        m_fTime += Time.deltaTime;

        //  스크롤중 터치불가
        if (m_bScroll == true)  
        {
            AutoScroll();
            return;
        }

        // Only the first touch is read.
        if (0 < iPhoneToMouse.touchCount)    
        {
            iPhoneToMouse.pos screen = iPhoneToMouse.GetTouch(0);            
            if ( screen.phase == TouchPhase.Began )
            { // 슬롯 이동부터 체크           
                fDeltaX        = 0.0f;
                touchPosition  = screen.position;
                m_vBasePosition = transform.position;
                m_bScroll       = false;
                m_fTouchTime    = m_fTime;
                m_bTouch        = true;
            }
            else if (screen.phase == TouchPhase.Moved)
            {
                if (m_bTouch == true)
                {
                    fDeltaX = touchPosition.x - screen.position.x;
                    m_vMove = m_vBasePosition + new Vector3(fDeltaX, 0.0f);
                    transform.position = m_vMove;
                }
                else
                {
                    // A move seen without a tracked Began starts the drag here, so a missed Began
                    // event still gives a working drag.
                    fDeltaX        = 0.0f;
                    touchPosition  = screen.position;
                    m_vBasePosition = transform.position;
                    m_bScroll       = false;
                    m_fTouchTime    = m_fTime;
                    m_bTouch        = true;
                }
            }
            else if (screen.phase == TouchPhase.Ended)
            {
                // A release is handled only for a drag this script is tracking.
                if (m_bTouch == true)
                {
                    m_bTouch = false;
                }
                else
                {
                    return;
                }

                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(screen.position);

                // A drag shorter than MAX_MOVEVALUE counts as a tap and raycasts for buttons;
                // anything longer snaps to a page.
                if (GameSetting.MAX_MOVEVALUE > Mathf.Abs(fDeltaX))
                {
                    if(Physics.Raycast(ray, out hit))
                    {                        
                        if("UI_mission_quit" == hit.collider.gameObject.name)
                        {
                            Quit();
                        }    
                        else if("UI_mission_hell" == hit.collider.gameObject.name)
                        {    
                            audio.clip = m_sndSelect;
                            audio.Play();
                            // The hell wave button sets both the current and the last stage, so
                            // SetPosition uses that stage next time.
                            GameManager.instance.Stage = GameSetting.HELLWAVE_GAMESTAGE;
                            GameManager.instance.LastStage = GameSetting.HELLWAVE_GAMESTAGE;                            
                            StarNextLevel(GameSetting.instance.SCENE_GAME);        
                        }          
                        else if("Tutorial" == hit.collider.gameObject.name)
                        {    
                            audio.clip = m_sndSelect;
                            audio.Play();
                            GameManager.instance.Stage = GameSetting.TUTORIAL_GAMESTAGE;
                            StarNextLevel(GameSetting.instance.SCENE_GAME);        
                        }
                        else if ("HellRank" == hit.collider.gameObject.name)
                        {                            
                            audio.clip = m_sndSelect;
                            audio.Play();
                            LeaderBoardManager.instance.ShowLeaderBoard();                      
                        }
                        else if(hit.collider.CompareTag("MissionSlot"))
                        {       
                            
                            audio.clip = m_sndSelect;
                            audio.Play();
                            MissionScript missionslot = hit.collider.gameObject.GetComponent<MissionScript>();
                            int iStage = missionslot.GetStage();
                            // A stage opens when the grade looked up with iStage - 1 is not -1, or
                            // when it is stage 1 or the hell wave stage.
                            int iRet = GameManager.instance.GetStgageGrade(GameManager.instance.strGun, iStage - 1);
                            if(iRet != -1 || iStage == 1 || iStage == GameSetting.HELLWAVE_GAMESTAGE)//오픈됨 튜토리얼 : 1, 히어게이트 : 31
                            {
                                // On the very first play in set 1, the tutorial stage is loaded in
                                // place of the chosen slot.
                                if (GameManager.instance.MissionPlayCount == 1 && GameManager.instance.Set == 1)
                                {
                                    GameManager.instance.Stage = GameSetting.TUTORIAL_GAMESTAGE;                                    
                                }
                                else
                                {
                                    missionslot.Pressed();
                                }                                
                                StarNextLevel(GameSetting.instance.SCENE_GAME);                                        
                            }                            
                        }
                    }
                }
                else
                {
                    Scroll();
                }
            }
        }       
    }
}
