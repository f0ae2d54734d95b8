/*
 * Runs the weapon-select menu as a horizontally paged strip: a finger drag moves this object, and
 * on release it either snaps back, scrolls one page, or is treated as a tap that raycasts and
 * dispatches on the hit object's name. Page index (m_iObjective) and the snap target (m_vBasic)
 * are shared by the drag, snap and jump paths and are written back to GameManager and the static
 * m_vLastPosition whenever the component is disabled. Opening any popup calls SetScript(false),
 * which disables this component. SetScript(true) re-runs Init, restoring the saved page, and may
 * chain straight into an event or daily-quest popup. On the first entry, control passes to
 * SelectStartScript instead, and the purchase-based objectives are evaluated.
 */
using UnityEngine;
using System.Collections;
using System;

public class SelectManagerScript : MonoBehaviour {
	
	private const int UPDATE_NOTICE_PAGE = 6;		//지옥의 문 페이지
	private const int TOTAL_PAGE = 7;					//총 페이지 수.
	private const float MAX_LEFT_X = 240f;			//맨 앞 페이지 위치 고정 오른쪽에 버튼 보이게 하기 위해.
	private const float POPICORN_X = 5f;				//팝콘광고 X
	private const float POPICORN_Y = 35f;				//팝콘광고 Y
	private const float m_fTouchMove = 80f;			//터치이동 80이상이면은 총을 누르는것이 아닌 드래그이다.
	/// <summary>
	/// Snap position of page 0; page n snaps at x = 240 + SCREEN_WIDTH * n, which MoveScorll and
	/// PressedHellGateMove both rely on.
	/// </summary>
	private Vector3 FIRST_POSITION = new Vector3( MAX_LEFT_X, -160, -100f);
	/// <summary>
	/// Snap position of page 6 (240 + 6 * SCREEN_WIDTH), the same x that PressedHellGateMove
	/// targets; Awake recomputes it because it is static.
	/// </summary>
	public static Vector3 LAST_POSITION = new Vector3( (MAX_LEFT_X) + GameSetting.SCREEN_WIDTH * 6, -160, -100f);
	/// <summary>
	/// Right clamp for drags and page moves: 7 * W - W / 2 for screen width W, so with W = 480 it
	/// is 3360 - 240 = 3120.
	/// </summary>
	private float MAX_RIGHT_X = (TOTAL_PAGE * GameSetting.SCREEN_WIDTH) - (GameSetting.SCREEN_WIDTH / 2);

	private SelectState m_eSelectState;
	public PopUpManager m_objPopUpManager;					//팝업매니져
	public GameObject m_objControlWeaponPopUp;	// 총 레벨정보 팝업창.
	public GameObject m_objControlBar;	// 하단 bar숨기, 보이기
	public GameObject m_objControlBarScroll;	//페이지 숫자 조절.
	public GameObject m_objOption;			//옵션
	public PopUpScript         m_sPopUpMessage;		//팝업 메세지.
	public GameObject m_objPopUpMedal; //메달이 나왔을때 팝업창.
	public GameObject m_objPopUpGunInfo;	//총 팝업
	public GameObject m_objObjective;		//목표완료 알림창.
	public GameObject m_objFacebook;			//페이지북.
	private GameObject m_objPopUpAchievement;
	private float m_fDeltaX;				//터치 차이
	private Vector3 m_vBasic;				//기본위치
	private Vector2 m_vTouch;				//터치 처음누른 위치
	private bool m_bScroll;					//스크롤
	private float m_fScrollSpeed;		//스크롤하는 스피드
	private float m_fTouchTime;			//처음 터치하고 몇초 후에 이동.
	private int m_iDir;							//방향
	public AudioClip m_sndSelect;			//선택했을때의 소리.
	private float m_fTime;					//딜레이 시간.
	private int m_iObjective;				//현재 페이지 번호 목표 수.
	private TextMesh m_txtObjective;	//페이지 번호
	private bool m_bTouch;						//터치순간
	public GameObject m_objUpdateNotice; //중요 업데이트 공지사항
	public GameObject[] m_arrSound;		//사운드 온 오프
	/// <summary>
	/// Static, so the page position survives leaving and reloading this scene; InitPosition
	/// restores it on every entry after the first.
	/// </summary>
	public static Vector3 m_vLastPosition;	//마지막 위치
	private bool m_bEventBudda; //이벤트 부처 물어본 여부.

	/// <summary>
	/// 상태를 바꾼다.
	/// </summary>
	/// <param name="sState">S state.</param>
	private void SetState(SelectState sState)
	{
		//현재 상태.
		switch(m_eSelectState)
		{
		case SelectState.SelectMenu:
			break;
		case SelectState.SelectGun:
			break;
		}
		
		//바뀔 상태.
		switch(sState)
		{
		// Shows both bars again and refreshes medals, indicators and the page number from
		// GameManager's saved objective.
		case SelectState.SelectMenu:
			GameManager.instance.SetView(m_objControlBar, true);
			GameManager.instance.InitMedal();
			m_objControlBar.SendMessage("SetMedal");
			m_objControlBar.SendMessage("SetIndicate");
			GameManager.instance.SetView(m_objControlBarScroll, true);
			m_objControlBarScroll.SendMessage("SetNum", GameManager.instance.m_iObjective);
			
			break;
			
		// Opening the gun popup disables this script, so touch input and scrolling stop until the
		// popup re-enables it.
		case SelectState.SelectGun:
			GameManager.instance.SetView( m_objControlWeaponPopUp, true);
			SetScript(false);
			
			GameManager.instance.SetView(m_objControlBar, false);
			GameManager.instance.SetView(m_objControlBarScroll, false);
			break;
		}
		
		m_eSelectState = sState;
	}
	
	/// <summary>
	/// 초기화 
	/// </summary>
	private void Init()
	{	
		// Set first so m_vBasic has a value even on the first-entry path, where InitPosition
		// returns before restoring the saved position.
		m_vBasic = FIRST_POSITION;
		// Reads back the page that OnDisable stored, so returning from a popup lands on the same
		// page.
		m_iObjective = GameManager.instance.m_iObjective;
		InitPosition();
		m_bScroll = false;
		m_bTouch = false;
		//m_arrSound 사운드 온오프에 대한 초기화.
		SetButton(m_arrSound, GameManager.instance.SoundOnOFF );
		
		GameManager.instance.SetView(m_objControlWeaponPopUp, false);
		
		//도감 알림창을 없애기 위해 설정.
		GameManager.instance.m_DataAchievement.SetCurrentGunCollect();
	}
	
	private void InitPosition()
	{
		// Only the first visit hands control to SelectStartScript, passing it the right clamp, and
		// disables this component until that script is done; later visits skip straight to
		// restoring the saved position.
		if( GameManager.instance.StartSelect == false )
		{
			SelectStartScript objStartScript = GetComponent("SelectStartScript") as SelectStartScript;
			objStartScript.enabled = true;
			objStartScript.SendMessage("SetRightX", MAX_RIGHT_X);
			objStartScript.SendMessage("OnEnable");
			enabled = false;
			
			GameManager.instance.StartSelect = true;
			
			
			m_objControlBar.SendMessage("SetMove", true);
			m_objControlBarScroll.SendMessage("SetNum", -1);
			// Purchase objectives are checked only on the first entry, which can also raise the
			// medal popup through SetObjective.
			ObjectiveUnLock();
			return;
		}
		
		transform.position = m_vLastPosition;
		// Pages 0 and UPDATE_NOTICE_PAGE send SetMove true and every other page sends false,
		// matching the rule MoveScorll applies by x position.
		if(m_iObjective == 0 )
		{
			m_objControlBar.SendMessage("SetMove", true);
		}
		else if(m_iObjective == UPDATE_NOTICE_PAGE){
			m_objControlBar.SendMessage("SetMove", true);
		}
		else{
			m_objControlBar.SendMessage("SetMove", false);
		}
		m_vBasic = m_vLastPosition;
		m_objControlBarScroll.SendMessage("SetNum",  GameManager.instance.m_iObjective);
	}

	private void Awake()
	{
		m_bEventBudda = false;
		// Resets the time scale to 1 so a scene left paused or slowed does not freeze the scroll,
		// which is driven by Time.deltaTime.
		Time.timeScale = 1.0f;
		GameManager.instance.InitMedal();
		LAST_POSITION = new Vector3( (MAX_LEFT_X) + GameSetting.SCREEN_WIDTH * 6, -160, -100f);
		
		bool bKorea = false;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer )
		{
			// Each GameObject.Find below needs its named object in the scene; otherwise accessing
			// .gameObject on the null result throws.
			if( iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ||
			   iPhoneSettings.generation == iPhoneGeneration.iPad2Gen ||
			   iPhoneSettings.generation == iPhoneGeneration.iPad3Gen )
			{
				GameObject objFeedBack = GameObject.Find("title_FeedBack").gameObject;
				GameManager.instance.SetView(objFeedBack, false);
			}
			
			if( GameSetting.instance.DataTrans )
			{
				GameObject objDataTransTouch = GameObject.Find("DataTrans_Touch").gameObject;
				GameManager.instance.SetView(objDataTransTouch, false);
			}
		}
		
		//업적출력 리더보드일기.
		GameObject objLeaderBoard = GameObject.Find("title_leaderboards").gameObject;
		GameManager.instance.SetView(objLeaderBoard, false);

		//시스템
		GameObject objDataTrans = GameObject.Find("DataTrans").gameObject;
		GameManager.instance.SetView(objDataTrans, false);
		
		//TouchDataTrans
		GameObject objTouchDataTrans = GameObject.Find("DataTrans_Touch").gameObject;
		GameManager.instance.SetView(objTouchDataTrans, false);
		
		//트로피 NEW INDICATE
		if( false == GameSetting.instance.CanIndicate(GameSetting.INDICATE_TROPHY) )
		{
			GameObject objTouchTrophy = GameObject.Find("TouchTrophy").gameObject;
			GameManager.instance.SetView(objTouchTrophy, false);
		}
		
		//NEW AN94
		if( false == GameSetting.instance.CanIndicate(GameSetting.INDICATE_GACHAGUN) )
		{
			GameObject objGachaGunNew = GameObject.Find("AN-94_New").gameObject;
			GameManager.instance.SetView(objGachaGunNew, false);
		}
		
		//기본
		string strLabel = bKorea ? "Select/logo_zh" : "Select/logo_en";
		// The loaded logo is parented under the "logo" object, and zero local position with unit
		// scale make it sit exactly on that anchor.
		GameObject objLogo = (GameObject)GameObject.Instantiate( Resources.Load(strLabel));
		objLogo.transform.parent = GameObject.Find("logo").gameObject.transform;
		objLogo.transform.localPosition = new Vector3(0,0,0);
		objLogo.transform.localScale = new Vector3(1f, 1f, 1f);
		
		//프리미엄은 없앤다.
		if(Application.platform == RuntimePlatform.IPhonePlayer )
		{
			GameObject objLogoPremium = GameObject.Find("logopremium").gameObject;
			GameManager.instance.SetView(objLogoPremium, false);
		}
		
		//리로드도 없앤다.
		GameObject objLogoReloaded = GameObject.Find("logoReloaded").gameObject;
		GameManager.instance.SetView(objLogoReloaded, false);
	}

	// Use this for initialization
	void Start () {
		GameSetting.instance.FadeIn(gameObject);
		m_eSelectState = SelectState.SelectMenu;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer )
		{
			LogManager.instance.IsJainbreake();
		}
		
		//데이터 전송완료되고 나서 남아있는 다이얼로그가 있다면 다이얼로그 삭제
		EtceteraAndroid.hideProgressDialog();

		Init();
	}

	private void OnEnable()
	{
		// Paired with the removal in OnDisable, so the handler is attached only while this
		// component is enabled, including each time SetScript toggles it.
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	void OnDisable()
	{
		// Disabling happens every time a popup opens, so the current page and snap position are
		// saved here for Init to restore.
		GameManager.instance.m_iObjective = m_iObjective;
		m_vLastPosition = m_vBasic;
		GameSetting.instance.S_PRESCENE = GameSetting.S_SELECT;
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		
		GameSetting.instance.UnViewAdPopCorn();
	}
	
	
	//////////////////////////////////////
	// EtceteraAndroidManager 이벤트 받는 함수
	//////////////////////////////////////
	void alertButtonClickedEvent( string positiveButton )
	{
		Debug.Log(positiveButton);
		
		// Matches on the localized label text of the pressed button, so it depends on the same
		// Language key used to build the quit alert in UpdateInput.
		if(Language.Get("popup_quityes") == positiveButton)
		{
			Application.Quit();
		}
	}
	
	void iPhonealertButtonClicked( string positiveButton )
	{
		// Restores purchases only when the pressed label equals the yes label that
		// PressedDataTrans put on its alert.
		if(Language.Get("popup_datatrans_yes") == positiveButton)
		{
			StoreKitBinding.restoreCompletedTransactions ();
		}
	}
	
	private void Scroll(float fTime)
	{
		// Ignored while a scroll is running, so a second request cannot change the speed
		// mid-scroll.
		if(m_bScroll) return;
		
		float fTotalMove = m_vBasic.x - transform.position.x;
		float fAbs = Mathf.Abs(fTotalMove);
		
		m_bScroll = true;
		// Speed is set so the remaining distance takes fTime seconds: for example, 192 units left
		// with fTime 0.6 gives 320 units per second. Direction is not computed here, so callers
		// must set m_iDir first.
		m_fScrollSpeed = fAbs / fTime;
	}
	
	private void UpdateScroll()
	{
		if( m_bScroll)
		{
			Vector3 vThisPosition = transform.position;
			// Moves toward m_vBasic by m_iDir; the arrival test below clamps the overshoot from
			// the last frame to the exact target.
			vThisPosition.x += m_fScrollSpeed * Time.deltaTime  * m_iDir;
			//목표 지점에 도달하면 제자리
			bool bArrived = m_iDir > 0  ? vThisPosition.x >= m_vBasic.x : vThisPosition.x <= m_vBasic.x;
			if( bArrived ) 
			{
				m_bScroll = false;
				vThisPosition.x = m_vBasic.x;
				
				// Once settled, the notice animation plays only on UPDATE_NOTICE_PAGE and is
				// stopped on every other page.
				if(m_iObjective == UPDATE_NOTICE_PAGE )
				{
					m_objUpdateNotice.SendMessage("Play");
				}
				else
				{
					m_objUpdateNotice.SendMessage("Stop");
				}
			}
			
			transform.position = vThisPosition;
		}
	}
	
	private void LateSetPopUp()
	{
		SetScript(true);
	}
	
	private void SetPopUp()
	{
		SetScript(true);
	}
	
	
	private void SetScript( bool bOn)
	{
		// Toggling enabled triggers OnEnable or OnDisable, which resubscribe or unsubscribe the
		// Android alert event and save or restore the page.
		enabled = bOn;
		
		if(bOn)
		{		
			Init();
		
			//이벤트 관련 팝업이 먼저 나오도록 설정
			//2012년 5월 25일 ~ 2012년 5월 31일
			string strDate = System.DateTime.Now.ToString("yyyyMMdd");
			int iDate = int.Parse(strDate);
			
			// Shows the event popup at most once per component lifetime within the date window,
			// then returns so no other popup opens on top of it.
			if(20120525 <= iDate && 20120531 >= iDate && !m_bEventBudda)
			{
				EventBudda();
				m_bEventBudda = true;
				return;
			}
				
			// The daily-quest popup opens while its indicator still allows it and is then marked,
			// so it does not open automatically again.
			if(GameSetting.instance.CanIndicate(GameSetting.INDICATE_DAILYQUEST))
			{
				PressedDailyQuest();
				GameSetting.instance.SetIndicate(GameSetting.INDICATE_DAILYQUEST, true);
				return;
			}
		}
		else
		{
			// The popcorn ad is hidden while a popup owns the screen; Update decides again once
			// this component runs.
			GameSetting.instance.UnViewAdPopCorn();
		}
	}

	private void StarNextLevel(string strNextScene)
	{
		StartCoroutine( GameSetting.instance.NextLevel(gameObject, strNextScene) );
	}

	private void OnStart()
	{
		m_objControlBar.SendMessage("SetScript", true);
	}
	
	private void SetGunInformation(GameObject objGun)
	{
		// SelectGun state hides the bars and disables this script before the gun popup is told to
		// start with the pressed gun.
		SetState( SelectState.SelectGun);
		m_objPopUpGunInfo.SendMessage("SetScript", true);
		m_objPopUpGunInfo.SendMessage("OnStart", objGun);
	}
	
	//목표 완료.
	private void ObjectiveUnLock()
	{
		//인간 무기 정복하기.
		int iTotalPurchaseCount = GameManager.instance.GetGunPurchaseCount(GameManager.instance.Set - 1);
		//돌아가야 하는 게임의 그룹은
		for(int iGroup = 0; iGroup < GameSetting.MAX_DIFICULTY; iGroup++)
		{
			ArrayList arrObjective = GameManager.instance.GetArrayObjective( GameManager.instance.Set - 1, iGroup );
			
			for(int i = 0; i < arrObjective.Count; i++)
			{
				ObjectiveData objData = (ObjectiveData) arrObjective[i];
				if(objData.iKind == 7)
				{
					if( objData.Success) continue;
				
					if( objData.iValue1 <= iTotalPurchaseCount)
					{
						objData.Success= true;
						m_objObjective.SendMessage("NotificationObjective", Language.Get(objData.AddressStr));
					}
				}
			}
		}
		
		ObjectiveAllUnlock();
		
		//목표 완료시 무기 정복하기 계산
		SetObjective();
	}
	
	//총 도감보상.
	private void ObjectiveAllUnlock()
	{
		ArrayList[] arrGun = GameManager.instance.TotalObjective();
		int iTotalPurchaseCount = 0;
		// The purchase count accumulates while looping, so set k's kind 8 objectives are compared
		// against the purchases of sets 0..k. For example, counts 3 and 2 compare set 0 with 3 and
		// set 1 with 5.
		for( int iSet = 0; iSet < arrGun.Length; iSet ++)
		{
			iTotalPurchaseCount += GameManager.instance.GetGunPurchaseCount(iSet);
			ArrayList arrObjective = arrGun[iSet];
			for(int iGroup = 0; iGroup < arrObjective.Count; iGroup++)
			{
				
				ArrayList arrDiff = (ArrayList) arrObjective[iGroup];
				for( int iDiffIndex = 0; iDiffIndex < arrDiff.Count; iDiffIndex ++)
				{
					ObjectiveData objData = (ObjectiveData) arrDiff[iDiffIndex];
					if(objData.iKind == 8)
					{
						if( objData.Success) continue;
					
						if( objData.iValue1 <= iTotalPurchaseCount)
						{
							objData.Success= true;
							m_objObjective.SendMessage("NotificationObjective", Language.Get(objData.AddressStr));
						}
					}
				}
			}
		}
		
		// Reported with the total across all sets; a notification appears only when the returned
		// collect count is positive.
		int iCollectCount = GameManager.instance.ReportGunCollect(iTotalPurchaseCount);
          		
		if( 0 < iCollectCount)
		{		
			m_objObjective.SendMessage("NotificationAchievement",  iCollectCount.ToString() + " " + Language.Get("achieve_guncollect"));
		}
	}
	
	
	//목표 완료시 무기 정복하기 계산.
	private void SetObjective()
	{
		//무기 습득에 관한 목표 모두 체크
		bool bUnlock = true;
		// Group -1 returns every objective of the set; the medal is granted only when there are some
		// and all of them succeed.
		ArrayList arrObjective = GameManager.instance.GetArrayObjective( GameManager.instance.Set - 1, -1);
		
		for(int i = 0; i < arrObjective.Count; i ++)
		{
			ObjectiveData objData = (ObjectiveData) arrObjective[i];
			if( false == objData.Success ) bUnlock = false;
		}
		
		if( bUnlock && 0 < arrObjective.Count )
		{
			int iSet = GameManager.instance.Set -1;
			int iGroup = GameManager.instance.GetCurrentGroupNum(iSet);
			// The medal is granted once per set and group; its popup gets this object as control
			// and this script is disabled while it shows.
			if( false == GameManager.instance.HasMedal(iSet, iGroup))
			{
				m_objPopUpMedal.SendMessage("SetControl", this.gameObject);
				m_objPopUpMedal.SendMessage("SetScript", true);

				SetScript(false);
				
				ObjectiveData objData = (ObjectiveData) arrObjective[0];
				// Only one reward is paid, taken from the first objective: GP if it has any,
				// otherwise experience.
				if( 0 < objData.iGp)
				{
					GameManager.instance.Gp += objData.iGp;
				}
				else if( 0 < objData.iExp)
				{
					GameManager.instance.UserExp += objData.iExp;
				}
			}
		}
	}
	
	private void PressedGun(GameObject objHit)
	{
		string strGunName = objHit.name;
		GameManager.instance.strGun = strGunName;
		// The current page index becomes the selected set, and the position is saved so the player
		// returns to this page.
		GameManager.instance.Set = this.m_iObjective;
		m_vLastPosition= this.m_vBasic;
		GunData cGun = GameManager.instance.GetGunData(strGunName);
		
		///////////////////////////////////////////////////////
		//AN_94에 대한 예외처리
		///////////////////////////////////////////////////////
		if(GameSetting.GACHA_GUNNAME == cGun.strName)
		{
			//더이상 얻을 게 없으니 NEW표시 안나오도록 한다.
			GameSetting.instance.SetIndicate(GameSetting.INDICATE_GACHAGUN, true);
			
			if(cGun.Purchase)				//구매했으면
			{
				SetGunInformation(objHit);
			}
			else			//구매 하지 않았다면
			{
				m_sPopUpMessage.SetControl(m_objControlBar);
				m_sPopUpMessage.SetEnable(true);
				m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.UnLock,  Language.Get("popup_gachagun_intro"));
				
				//팝업창 띄우기 위한 꼼수.
				m_objControlBar.SendMessage("SetScript", false);
				SetScript(false);
			}
		}
		else if(GameManager.instance.PurchaseSet < cGun.iCategory)
		{
			m_sPopUpMessage.SetControl(m_objControlBar);
			m_sPopUpMessage.SetEnable(true);
			m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.UnLock,  Language.Get("popup_text01") + " " +  GameManager.instance.PurchaseSet.ToString() +Language.Get("popup_text02") );
			
			//팝업창 띄우기 위한 꼼수.
			m_objControlBar.SendMessage("SetScript", false);
				SetScript(false);
		}
		else if(!GameManager.instance.CompleteLevel(cGun) )
		{
			m_sPopUpMessage.SetControl(m_objControlBar);
			m_sPopUpMessage.SetEnable(true);
			// Difficulty 2 asks for the expert mission; every other difficulty gets the nightmare
			// message.
			string strStage = cGun.iDifficulty == 2 ? GameSetting.MISSION_EXPERT : GameSetting.MISSION_NIGHTMARE;
			m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.Stage,  Language.Get(strStage) );
			
			//팝업창 띄우기 위한 꼼수.
			m_objControlBar.SendMessage("SetScript", false);
				SetScript(false);
		}
		else
		{
		SetGunInformation(objHit);
		}
	}
	

	
	private void SetPageBack()
	{
		// Sends PageClose to each page object from page_gun01 up to MAX_SET.
		for(int i = 1 ; i <= GameSetting.MAX_SET; i ++)
		{
			GameObject.Find("page_gun0" + i.ToString() ).gameObject.SendMessage("PageClose", null);
		}
	}
	
	
	private void PressedStore()
	{
		StarNextLevel(GameSetting.S_STORE);
		audio.clip = m_sndSelect;
		audio.Play();
	}
	
	//지옥의 문 : 해금되어 있으면 총 체크리스트를 띄운다.
	private void PressedHellGate()
	{
		
		audio.clip = m_sndSelect;
		audio.Play();
		
		// While Hell Gate is locked only the limit popup opens; otherwise the checklist UI is
		// created under the main camera at depth 20.
		if(!GameSetting.instance.CanHellGate())
		{
			m_sPopUpMessage.SetControl(m_objControlBar);
			m_sPopUpMessage.SetEnable(true);
			m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.LimitHellgate,  string.Empty);
			
			//팝업창 띄우기 위한 꼼수.
			m_objControlBar.SendMessage("SetScript", false);
			return;
		}
		GameObject objGunCategory = (GameObject) GameObject.Instantiate(Resources.Load("Select/Gun_CheckList_UI"));
		objGunCategory.transform.parent = Camera.main.transform;
		objGunCategory.transform.localPosition = new Vector3(0, 0, 20);
		
		objGunCategory.SendMessage("SetControl", this.gameObject);
		SetScript(false);
		
	}
	
	//트로피 목록.
	private void PressedThropy()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		GameSetting.instance.SetIndicate(GameSetting.INDICATE_TROPHY, true);
		GameObject objTouchTrophy = GameObject.Find("TouchTrophy").gameObject;
		GameManager.instance.SetView(objTouchTrophy, false);

		// Viewing the list clears the NEW mark for trophies both in settings and on screen before
		// the popup is created.
		GameObject objTrophyList = (GameObject) GameObject.Instantiate(Resources.Load("Common/PopUp/TrophyListPopUp"));
		objTrophyList.transform.parent = Camera.main.transform;
		objTrophyList.transform.localPosition = new Vector3(0, 0, 10);
		objTrophyList.SendMessage("SetControl", this.gameObject);
		SetScript(false);
	}
	
	//지옥의 문 : 다음 페이지로 이동.
	private void PressedHellGateMove()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		// Jumps straight to UPDATE_NOTICE_PAGE at x = 240 + 6 * SCREEN_WIDTH. The fixed direction
		// +1 assumes the view is left of that page, and 0.6 seconds is the whole travel time
		// whatever the distance.
		m_iObjective = UPDATE_NOTICE_PAGE;
		m_objControlBarScroll.SendMessage("SetNum", m_iObjective);
		
		
		m_vBasic.x = FIRST_POSITION.x + GameSetting.SCREEN_WIDTH * UPDATE_NOTICE_PAGE;
		
		m_iDir = 1;
		Scroll(0.6f);
		
		
	}
	
	//스텟보기.
	private void PressedStat()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		SetScript(false);
		m_objControlBar.SendMessage("PressedStat");
	}
	
	//옵션.
	private void PressedOption()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		SetScript(false);
		m_objControlBar.SendMessage("SetScript", false);
		m_objOption.SendMessage("CreateView", this.gameObject);
	}
	
	//도전과제.
	private void PressedAchievement()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		// Logged-in users get the leaderboard service's achievements view; otherwise a local popup
		// is shown and this script waits disabled.
		if( LeaderBoardManager.instance.IsUserLogIn() )
		{
			LeaderBoardManager.instance.ShowAchievements();
		}
		else
		{
			m_objPopUpAchievement = (GameObject) GameObject.Instantiate(Resources.Load("Common/PopUp/Achievementspopup"));
			m_objPopUpAchievement.transform.parent = Camera.main.transform;
			m_objPopUpAchievement.transform.localPosition = new Vector3(0, 0, 10);
			
			m_objPopUpAchievement.SendMessage("SetControl", this.gameObject);
			SetScript(false);		
		}
		
	}
	
	
	//가챠.
	private void PressedGacha()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		SetScript(false);
		m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_GACHA, this.gameObject, string.Empty);
	}
	
	void PressedLeaderBoard()
	{
		audio.clip = m_sndSelect;
		audio.Play();
	
		LeaderBoardManager.instance.ShowLeaderBoard();
	}
	
	
	private void PressedDataTrans()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		EtceteraBinding.showAlertWithTitleMessageAndButtons
			(Language.Get("select_datatrans1") + Language.Get("select_datatrans2"), 
			Language.Get("popup_datatrans"), Language.Get("popup_datatrans_yes"), Language.Get("update_no") );
		
		//이거 한번 누르고 나면은 없애도 된다.
		GameObject objDataTransTouch = GameObject.Find("DataTrans_Touch").gameObject;
		GameManager.instance.SetView(objDataTransTouch, false);
	}
	
	private void PressedLike()
	{
		EtceteraAndroid.showWebView( "iGun Zombie", "http://m.facebook.com/pages/example-page/000000000000000");
	}
	
	
	private void PressedUISimOption()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		GameManager.instance.m_bSelectOption = GameManager.EOption.Option_General;
		
		SetScript(false);
		m_objOption.SendMessage("CreateView", this.gameObject);
	}
	
	private void PressedSound()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		// Flips the global sound flag and redraws the pair of on/off buttons to match.
		GameManager.instance.SoundOnOFF = !GameManager.instance.SoundOnOFF;
		SetButton(m_arrSound, GameManager.instance.SoundOnOFF );
	}
	
	
	
	
	////////////////////////////
	// 공지사항, 이벤트 레츠고
	//////////////////////////
	//버딧 부처 이벤트 해피서머
	private void EventBudda()
	{
		SetScript(false);
		m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_EVENTBUDDA, this.gameObject, string.Empty);
	}
	
	private void PressedDailyQuest()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		SetScript(false);
		m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_DAILYQUEST, this.gameObject, string.Empty);
	}
	
	private void PressedWebFacebook()
	{
		EtceteraAndroid.showWebView( "iGun Zombie", "http://m.facebook.com/pages/example-page/000000000000000");
	}
	
	
	//마지막 터치 
	private void UpdateInput()
	{
		if( iPhoneToMouse.touchCount > 0 )
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch( 0 );
			
			//누르고 처음
			if( touch.phase ==  TouchPhase.Began )
			{
				// Start of a possible drag: remembers the touch point and time so a quick flick
				// can be detected on release.
				m_fDeltaX = 0.0f;
				m_vTouch = touch.position;
				m_fTouchTime = m_fTime;
				m_bTouch = true;
			}// if end
			
			//누르고 이동
			else if(touch.phase == TouchPhase.Moved) {
				// Screen-space drag distance from where the touch began.
				m_fDeltaX = (touch.position.x - m_vTouch.x) ;
				if( m_bTouch ) 
				{
					// Converts the screen offset to a world offset; subtracting from the origin
					// point inverts it, so the strip follows the finger when world x grows with
					// screen x.
					Vector3 distanceMoved = Camera.main.ScreenToWorldPoint(new Vector3(0,0)) - Camera.main.ScreenToWorldPoint(new Vector3(m_fDeltaX, 0 ,0));
					
					Vector3 vCenter = m_vBasic;
					vCenter.x += distanceMoved.x;
					
					// The drag is clamped to the range from MAX_LEFT_X to MAX_RIGHT_X, so neither
					// end of the strip can be pulled past its limit.
					if( MAX_LEFT_X > vCenter.x)
					{
						vCenter.x = MAX_LEFT_X;
					}
					
					if(MAX_RIGHT_X < vCenter.x)
					{
						vCenter.x = MAX_RIGHT_X;
					}
					
					this.transform.position = vCenter;
					
					
				}
				else
				{
					// A move without a recorded start, such as one that began while scrolling, is
					// treated as a new start.
					m_fDeltaX = 0.0f;
					m_vTouch = touch.position;
					m_fTouchTime = m_fTime;
					m_bTouch = true;
				}
			}// if end
			
			//손 땔 때 
			else if(touch.phase == TouchPhase.Ended) {
				// Only a release matched to a recorded start is handled, so a release that arrives
				// without one is ignored.
				if( m_bTouch ) m_bTouch = false;
				else return;
				
				
				float fDistanceX = (transform.position.x - m_vBasic.x) ;
				
				//눌렀는데 이동을 크게 하지 않았다면 추가로 무기 선택을 누른것으로 본다.
				if(GameSetting.MAX_MOVEVALUE > Mathf.Abs( fDistanceX ) )
				{
					if(GameSetting.MAX_MOVEVALUE > Mathf.Abs( transform.position.y - m_vBasic.y) ) 
					{
						RaycastHit hit;
						
						Ray ray = Camera.main.ScreenPointToRay( touch.position );
						
						if (Physics.Raycast(ray, out hit))
						{    
							string strName = hit.collider.gameObject.name;
	           				
							if(hit.collider.CompareTag("Ui_Gun"))
							{
								PressedGun(hit.collider.gameObject);
							}
							if("title_store" == strName)
							{
								PressedStore();
							}
							else if("btnHellGate" == strName)
							{
								PressedHellGate();	//지옥의 문 : 처음 페이지
							}
							else if("UI_Trophy" == strName)
							{
								PressedThropy();
							}
							else if("btnMoveHellGate" == strName)
							{
								PressedHellGateMove();	//지옥의 문 : 다음 페이지
							}
							else if("title_stats" == strName)
							{
								PressedStat();	//스텟보기
							}
							else if("title_option" == strName)
							{
								PressedOption();	//옵션
							}
							else if("title_achievements" == strName)
							{
								PressedAchievement();	//도전과제
							}
							else if("btnGacha" == strName)
							{
								PressedGacha();	//가챠
							}
							else if("title_leaderboards" == strName)
							{
								PressedLeaderBoard();	//순위
							}
							else if("title_sound_off" == strName)
							{
								PressedSound();	//사운드 온오프
							}
							else if("title_Gacha" == strName)
							{
								PressedGacha();	//가챠
							}
							else if("title_Editor2" == strName)
							{
								StarNextLevel("Test");	//test
							}
							else if("DataTrans" == strName)	//시스템 - 데이터전송
							{
								PressedDataTrans();
							}
							else if("title_Facebook" == strName)
							{
								PressedWebFacebook();
							}
							else if("Like" == strName)
							{
								PressedLike();
							}
							else if("FacebookLike" == strName)
							{
								PressedWebFacebook();
								GameSetting.instance.SetIndicate(GameSetting.INDICATE_FACEBOOKLIKE, true);
								GameManager.instance.SetView(hit.collider.gameObject, false);
							}
							else if("UI_DailyQuest" == strName)
							{
								PressedDailyQuest();
							}
							else if("Rate" == strName)
							{
								GameSetting.instance.AskForReview();
							}
							else if("title_FeedBack" == strName)	//시스템 - 피드백
							{
								EtceteraAndroid.showEmailComposer("feedback@mail.example", "IGUN ZOMBIE FEEDBACK(Android)", string.Empty, true);
							}
							else if("UI_sim_option" == strName)
							{
								PressedUISimOption();
							}
							
							return;
						}
					}
				}
				
				m_vBasic.y = transform.position.y;
				
				float fMoveValue = Mathf.Abs(fDistanceX);
				// Release snaps to the next page when dragged more than half a screen, or when
				// flicked more than 80 units within 0.8 seconds of the touch start; otherwise
				// m_iDir points back toward the current page.
				if(GameSetting.SCREEN_WIDTH / 2 < fMoveValue )
				{
					MoveScorll( fDistanceX );
				}
				else if(m_fTime < m_fTouchTime + 0.8f && m_fTouchMove < fMoveValue)
				{
					MoveScorll( fDistanceX );
				}
				else
				{
					m_iDir = m_vBasic.x <= transform.position.x ? -1 : 1;
				}
				// Runs after MoveScorll has moved m_vBasic, so the scroll speed is computed for
				// the remaining distance to the new target.
				Scroll(GameSetting.SCROLL_MOVETIME);
			}// if end
		}// if touchCount > 0 
		
		//뒤로가기 버튼
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Back key opens the quit alert; the answer comes back through
			// alertButtonClickedEvent.
			EtceteraAndroid.showAlert(Language.Get("popup_quit"),
			Language.Get("popup_quittext"),
			Language.Get("popup_quityes"),  
			Language.Get("popup_quitno"));
			
			return;
		}// if end
	}// function end
	
	
	
	// Update is called once per frame
	void Update () {
		// The ad shows only while resting exactly on page 0; a snap sets x to m_vBasic.x exactly,
		// so this test holds after arriving.
		if(transform.position == FIRST_POSITION )
		{		
			GameSetting.instance.ViewAdPopCorn( POPICORN_X  ,POPICORN_Y);
		}
		else
		{
			GameSetting.instance.UnViewAdPopCorn();
		}
		
		// Running clock used by the flick test in UpdateInput.
		m_fTime += Time.deltaTime;
		
		
		// Touch input is skipped while a scroll is in progress, so a drag cannot interrupt a snap.
		if(m_bScroll)
		{
			UpdateScroll();
			return;
		}
	    UpdateInput();
	}
	
	/// <summary>
	/// Moves the scorll.
	/// </summary>
	/// <param name='fDifValue'>Drag distance.</param>
	void MoveScorll( float fDifValue )
	{
	    // A positive distance means the strip sits right of its snap point, so it advances a page.
	    // For example, from 240 with W = 480, a release at 528 gives 288 > 240, so m_iDir = 1 and
	    // the page becomes 1 with target 720.
	    m_iDir = 0 < fDifValue ? 1 : -1;
	    m_iObjective += m_iDir;
	    m_objControlBarScroll.SendMessage("SetNum", m_iObjective);
	    if(m_iObjective != 0)
	    {
	    	m_objControlBar.SendMessage("SetSetNum", m_iObjective );
	    }
	    // The target x is clamped like a drag, but the page index above is changed before the
	    // clamp.
	    Vector3 vMove =  m_vBasic + new Vector3( GameSetting.SCREEN_WIDTH * m_iDir, 0);
	    
	    if( MAX_LEFT_X > vMove.x)
		{
			vMove.x = MAX_LEFT_X;
		}
		
		if(MAX_RIGHT_X < vMove.x)
		{
			vMove.x = MAX_RIGHT_X;
		}
		
		m_vBasic = vMove;
		// SetMove true is sent below 500 or above 3000 in x, and false in between.
		if(500 > m_vBasic.x)
		{
			m_objControlBar.SendMessage("SetMove", true);
		}
		else if(3000 < m_vBasic.x)
		{
			m_objControlBar.SendMessage("SetMove", true);
		}
		else{
			m_objControlBar.SendMessage("SetMove", false);
		}
	}
	
	void SetButton(GameObject[] arrButton, bool bOn)
	{
		// Element 0 is visible when the flag is off and element 1 when it is on, so the array
		// needs at least two entries.
		if(bOn )
		{
			
			arrButton[0].renderer.enabled = false;
			arrButton[1].renderer.enabled = true;
		}
		else
		{
			arrButton[0].renderer.enabled = true;
			arrButton[1].renderer.enabled = false;
		}
		
	}
}
