/*
 * Runs the store screen. It builds eleven slots 480 units apart: ten item slots from
 * GameManager.ItemData plus a gacha slot at index 10. The player moves the list one slot at a time
 * by dragging or pressing the arrows, and taps buy, equip, gacha, revenge and quit. When
 * m_bMissionFailed is set, Start also settles the finished run and queues level-up, objective,
 * daily and medal popups in m_arrPopUp. SetPopUp shows one queued popup per call and disables this
 * script while it is open; SetScript(true) re-enables input and refreshes items and ads. Purchase
 * success events from the Android and T store managers refresh the slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreManagerScript : MonoBehaviour 
{
	//------------------- Constants ---------------------------
	private const float ITEM_INTERVAL = 480.0f;
	private const float POPICORN_X = 85.0f;
	private const float POPICORN_Y = 52.0f;
	
	public AudioClip m_sndSelect;
	public GameObject m_objSlot, m_objSlotGacha;

	/// <summary>
	/// Slot objects indexed by slot number; ChangeItem reads them, so CreateItemSlot must run
	/// first.
	/// </summary>
	private GameObject[] m_arrItemSlot = new GameObject[11];
	private float fDeltaX;
	private Vector2 touchPosition;
	private Vector3 m_vBasePosition, m_vLeft, m_vRight, m_vMove;
	private bool m_bScroll;
	private float m_fScrollSpeed;
	private float m_fDir; // 1.0f = Right, -1.0f = Left
	private Vector3 m_vTarget;
	private float m_fTouchTime;
	private SItem[] m_arrItemData;
	/// <summary>
	/// Item data for the slot the list is centred on, set by SetCurrentItem; the equip button and
	/// non-consumable purchases act on this item, not on the tapped slot.
	/// </summary>
	private SItem m_Item;
	private int m_iSelectItem;
	private bool m_bTouch;

	public GameObject m_objSmallItem;
	public Vector3 VSmallITem = new Vector3(367.0f, -21.0f, -12.0f);
	/// <summary>
	/// Small icon objects currently shown on the upper bar; they are destroyed and rebuilt on every
	/// ChangeItem.
	/// </summary>
	private System.Collections.ArrayList m_arrSmallItem = new System.Collections.ArrayList();
	public GameObject m_objBarScroll;

	public bool bTestDaily;
	public bool bTestGunUpgrade;
	public bool bTestMedal;
	public bool bTestObjectivePopUp;
	
	public GameObject m_objPopUpGunUpgrade, m_objPopUpMedal, m_objPopUpObjective, m_objObjective;
	public PopUpManager m_objPopUpManager;

	/// <summary>
	/// Queue of popups still to show, keyed by name; only the presence of a key is checked, the
	/// bool value is not read.
	/// </summary>
	private Dictionary<string, bool> m_arrPopUp = new Dictionary<string, bool>();
	/// <summary>
	/// Objectives for the current set as returned for group -1, read by SetObjective and by the
	/// medal reward.
	/// </summary>
	private System.Collections.ArrayList m_arrObjective;

	private float m_fPurchaseTime;

	//=========================================================
	// 슬롯 만들기
	//=========================================================
	private void CreateItemSlot()
	{
		// Resets the time scale to 1 so AutoScroll, which scales by Time.deltaTime, moves at the
		// normal rate.
		Time.timeScale	= 1.0f;
		
		Vector3 vBasePosition = new Vector3(0.0f, 0.0f, 0.0f);

		m_arrItemData	= GameManager.instance.ItemData;
		
		for(int i = 0; i < 11; i++)
		{
			// Slot i sits at local x = i * 480, e.g. slot 3 at 1440.
			vBasePosition.x	= i * ITEM_INTERVAL;
			
			GameObject newSlot;
			
			// Index 10 is the gacha slot, built from its own prefab with no item data or icons.
			if(i == 10)
			{
				newSlot					= (GameObject)Instantiate(m_objSlotGacha);
				m_arrItemSlot[i]		= newSlot;
				newSlot.transform.parent	= transform;
				newSlot.transform.localPosition = vBasePosition;
			}
			else
			{
				SItem sItem				= m_arrItemData[i];
				newSlot					= (GameObject)Instantiate(m_objSlot);
				m_arrItemSlot[i]		= newSlot;
				newSlot.transform.parent	= transform;
				newSlot.transform.localPosition = vBasePosition;
				
				
				newSlot.transform.FindChild("StoreItem").renderer.material.mainTexture = 
					GameSetting.instance.ItemIconTex(true, sItem.iType);


				// Items without a small icon get the StoreItemSmall child hidden instead.
				if(GameSetting.instance.HasSmallIcon(sItem))
				{
					newSlot.transform.FindChild("StoreItemSmall").renderer.material.mainTexture = 
						GameSetting.instance.ItemIconTex(false, sItem.iType);
				}
				else
				{
					GameManager.instance.SetView(newSlot.transform.FindChild("StoreItemSmall").gameObject, false);
				}
			}
			
			newSlot.name			= "Slot" + i.ToString();
		}

		// Scroll bounds in world x: m_vRight at 240 corresponds to slot 0, m_vLeft at 240 - 4800 =
		// -4560 to slot 10. ButtonScroll clamps its targets to this range.
		m_vRight			= new Vector3(240.0f, -168.0f, -1.0f);
		m_vLeft				= m_vRight;
		m_vLeft.x			-= (ITEM_INTERVAL * 10.0f);
	}

	//=========================================================
	// 슬롯 리스트 스크롤이 멈추는 지점 제어
	//=========================================================
	private void SetCurrentItem()
	{
		// Clamps the index to 0..10 before looking up the item and passing the index to the scroll
		// bar through SetNum.
		if(0 > m_iSelectItem)
		{
			m_iSelectItem	= 0;
		}

		if(11 <= m_iSelectItem)
		{
			m_iSelectItem	= 10;
		}
		
		m_Item	= m_arrItemData[m_iSelectItem];

		m_objBarScroll.SendMessage("SetNum", m_iSelectItem);
	}

	private void SetDaily()
	{
		if(!m_arrPopUp.ContainsKey("Daily"))
		{
			GameManager.instance.DailyQuestDayCheck();
			int iTotalKill		= GameManager.instance.TodayTotalKill;
			int iBeforTotalKill	= GameManager.instance.BeforTodayTotalKill;
			
			// The three thresholds share one key, so crossing several at once (e.g. 250 to 1100
			// kills) queues a single daily popup; a run that stays between thresholds (320 to 580)
			// queues none.
			int iBonus1			= 300;
			int iBonus2			= 600;
			int iBonus3			= 1000;
			
			if(iTotalKill >= iBonus3 && iBeforTotalKill < iBonus3)
			{
				m_arrPopUp.Add("Daily", true);
			}
			else if(iTotalKill >= iBonus2 && iBeforTotalKill < iBonus2)
			{
				m_arrPopUp.Add("Daily", true);
			}
			else if(iTotalKill >= iBonus1 && iBeforTotalKill < iBonus1)
			{
				m_arrPopUp.Add("Daily", true);
			}
		}
	}

	private void TestPopUp()
	{
		// When GameManager reports test mode, the inspector flags force popups into the queue,
		// skipping any that are already queued.
		if(GameManager.instance.Test())
		{
			if(bTestDaily && !m_arrPopUp.ContainsKey("Daily"))
				m_arrPopUp.Add("Daily", true);

			if(bTestGunUpgrade && !m_arrPopUp.ContainsKey("LevelUp"))
				m_arrPopUp.Add("LevelUp", true);

			if(bTestMedal && !m_arrPopUp.ContainsKey("Medal"))
				m_arrPopUp.Add("Medal", true);

			if(bTestObjectivePopUp && !m_arrPopUp.ContainsKey("Objective"))
				m_arrPopUp.Add("Objective", true);
		}
	}

	//=========================================================
	// 초기화
	//=========================================================
	private void Start()
	{
		// 슬롯을 만들고
		CreateItemSlot();
		
		// 아이템 셋팅을 하고
		ChangeItem();
		
		// SetItemPosition jumps the list without scrolling, so the flag only needs to start false
		// before Update runs.
		m_bScroll			= false;

		// 초기 데이터로 셋팅
		m_iSelectItem		= 0;
		// Picks a random candidate slot and shifts the list to it; the base position captured next
		// is this shifted position, so the first drag starts from the chosen slot.
		SetItemPosition();

		// 리스트의 기본 위치를 확인한다
		m_vBasePosition		= transform.position;

		// 터치 여부를 초기화한다
		m_bTouch			= false;

		//tstore
		IABAndroidManager.purchaseSucceededEvent	+= AndroidPurchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent	+= AndroidPurchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent		-= AndroidPurchaseFailedEvent;

		// Both purchase sources route to the same success handler; OnDisable removes these
		// subscriptions.
		TstoreManager.purchaseSucceededEvent		+= AndroidPurchaseSucceededEvent;

		// Set is 1-based here, hence Set-1 as the index.
		m_arrObjective		= GameManager.instance.GetArrayObjective(GameManager.instance.Set-1, -1);

		// Without the failure flag the Revenge button is hidden and no run results are processed;
		// otherwise the run's kills are settled below.
		if(!GameManager.instance.m_bMissionFailed)
		{
			var objRevenge	= GameObject.Find("Revenge").gameObject;
			GameManager.instance.SetView(objRevenge, false);
		}
		else
		{
			// 총 레벨업 계산
			GunData data		= GameManager.instance.GetGunData("");
			// Kills from the finished run are added to the saved total, and GetLevel on the old
			// and new totals is compared; if the run pushes the total into a higher level, LevelUp
			// is queued.
			int iKill			= ZombieManagerScript.ResultGameData.iCountZombieKill;
			// LoadKill runs before TotalKill is read, so the old total comes from saved data.
			data.LoadKill();
			int iTotalKill		= data.TotalKill + iKill;
			
			
			int iLevel			= data.GetLevel(data.TotalKill);
			int iNewLevel			= data.GetLevel(iTotalKill);
			
			if(iLevel < iNewLevel && !m_arrPopUp.ContainsKey("LevelUp"))
			{
				m_arrPopUp.Add("LevelUp", true);
			}
			
			// The new total is saved before the objective check, which uses the new level.
			data.TotalKill		= iTotalKill;
			data.SaveTotalKill();
			
			// 무기 목표달성 체크
			ObjectiveGunLevel(iNewLevel);

			// OBJECTIVE_CLEAR works as a one-shot flag: it queues the objective popup and is then
			// cleared, so a later store visit does not repeat it.
			if(GameSetting.instance.OBJECTIVE_CLEAR)
			{
				if(!m_arrPopUp.ContainsKey("Objective"))
				{
					m_arrPopUp.Add("Objective", true);
				}
				
				GameSetting.instance.OBJECTIVE_CLEAR	= false;
			}



			SetDaily();
		}

		// Runs for both outcomes. Afterwards the GP text is refreshed and test popups are added.
		// SetPopUp then shows the first queued popup or, with none queued, enables the store.
		SetObjective();

		ChangeUserMp();

		TestPopUp();

		SetPopUp();
	}


	private void ChanageSmalItem()
	{
		// Destroys the previous icons before rebuilding, so repeated refreshes do not stack icons.
		if(0 < m_arrSmallItem.Count)
		{
			for(int i = 0; i < m_arrSmallItem.Count; i++)
			{
				GameObject objDestory	= (GameObject)m_arrSmallItem[i];
				GameObject.Destroy(objDestory);
			}

			m_arrSmallItem.Clear();
		}

		SItem[] arrItemData			= GameManager.instance.ItemData;
		
		var iCount			= 0;

		// 현재 업그레이드된 아이템만 보여준다(수류탄, 브릿타임 제외)
		// - 강철볼
		SItem GrenadeData	= arrItemData[7];
		CreateSmallIcon(ref iCount, GameManager.instance.Grenade, GrenadeData);

		// - 브릿타임
		SItem BlitTimeData	= arrItemData[6];
		CreateSmallIcon(ref iCount, GameManager.instance.BlitTime, BlitTimeData);
		
		// Walking the items from last to first, each item's current level-up version adds an icon
		// when HasSmallIcon allows it.
		for(int i = arrItemData.Length - 1; i > -1; i--)
		{
			SItem tData			= GameManager.instance.GetLevelUpItem(arrItemData[i]);

			if(GameSetting.instance.HasSmallIcon(tData))
			{
				CreateSmallIcon(ref iCount, tData.iId, tData);
			}
		}
	}

	private void CreateSmallIcon(ref int iCount, int iIconCount, SItem Idata)
	{
		var objParent					= GameObject.Find("Bar_Upper").gameObject;
		var newSmallItem				= (GameObject)Instantiate(m_objSmallItem);
		
		var vPos						= VSmallITem;
		// Each icon is placed 30 units left of the previous one: with the default VSmallITem x of
		// 367, the third icon (iCount 2) lands at 307. iCount is advanced for the next call.
		vPos.x							-= (iCount * 30.0f);
		
		newSmallItem.transform.position	= vPos;
		
		newSmallItem.renderer.material.mainTexture = 
			GameSetting.instance.ItemIconTex(false, Idata.iType);
			
		// Parenting comes after positioning, and Unity keeps the world position when the parent is
		// assigned.
		newSmallItem.transform.parent	= objParent.transform;

		GameSetting.instance.SetIconCount(Idata, newSmallItem);
		
		// 배열 추가
		m_arrSmallItem.Add(newSmallItem);
		
		++iCount;
	}

	
	
    private void SetObjective()
    {
        // An empty objective list leaves this false, so no medal is queued with no objectives.
        bool bSucceesObjective = 0 < m_arrObjective.Count;
        // Any objective not yet successful clears the flag.
        for (int i = 0; i < m_arrObjective.Count; i++)
        {
            ObjectiveData objective = m_arrObjective[i] as ObjectiveData;

            if (objective.Success == false)
            {
                bSucceesObjective = false;
            }
        }
        if (bSucceesObjective == true)
        {
            // A medal is queued only if every objective succeeded and the current group has no
            // medal yet.
            int iSet = GameManager.instance.Set - 1;
            int iCurrentGroupNum = GameManager.instance.GetCurrentGroupNum(iSet);

            if (GameManager.instance.HasMedal(iSet, iCurrentGroupNum) == false)
            {
                if(!m_arrPopUp.ContainsKey("Medal"))
                {
                	m_arrPopUp.Add("Medal", true);
                }
            }
        }
    }
    
    private void SetPopUp()
    {
    	// Checks keys in fixed priority: Objective, LevelUp, Daily, Medal, BulletTime, Gp,
    	// Grenade. Each call shows only the first key present, removes it and disables this
    	// script, leaving the rest queued for a later call.
    	if(0 < m_arrPopUp.Count)
    	{
    		if(m_arrPopUp.ContainsKey("Objective"))
    		{
    			// The popup receives this object through SetControl and is switched on with
    			// SetScript(true).
    			m_objPopUpObjective.SendMessage("SetControl", gameObject);

				m_objPopUpObjective.SendMessage("SetScript", true);
				
				SetScript(false);

    			m_arrPopUp.Remove("Objective");
    		}
    		else if(m_arrPopUp.ContainsKey("LevelUp"))
    		{
    			m_objPopUpGunUpgrade.SendMessage("SetControl", gameObject);

				m_objPopUpGunUpgrade.SendMessage("SetScript", true);
				
				SetScript(false);
    			
    			m_arrPopUp.Remove("LevelUp");
    		}
    		else if(m_arrPopUp.ContainsKey("Daily"))
    		{
				m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_DAILYQUESTRESULT, gameObject, "");
				
				SetScript(false);
    			
    			m_arrPopUp.Remove("Daily");
    		}
    		else if(m_arrPopUp.ContainsKey("Medal"))
    		{
    			m_objPopUpMedal.SendMessage("SetControl", gameObject);

				m_objPopUpMedal.SendMessage("SetScript", true);
				
				SetScript(false);
    			
    			m_arrPopUp.Remove("Medal");

                // The medal reward comes from the first objective of the set: its GP if positive,
                // otherwise its experience if positive, never both.
                ObjectiveData objective = m_arrObjective[0] as ObjectiveData;

                if (objective.iGp > 0)
                    GameManager.instance.Gp += objective.iGp;
                else if (objective.iExp > 0)
                    GameManager.instance.UserExp += objective.iExp;
    		}
    		else if(m_arrPopUp.ContainsKey("BulletTime"))
    		{
				// Consumable purchase popups are loaded from Resources and given this object and
				// the main camera.
				GameObject objPopUp				= (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_BulletTime"));
				objPopUp.SendMessage("SetControl", gameObject);
				objPopUp.SendMessage("SetCamera", Camera.main);

				SetScript(false);
    			
    			m_arrPopUp.Remove("BulletTime");
    		}
    		else if(m_arrPopUp.ContainsKey("Gp"))
    		{
				GameObject objPopUp				= (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));
				objPopUp.SendMessage("SetControl", gameObject);
				objPopUp.SendMessage("SetCamera", Camera.main);

				SetScript(false);
    			
    			m_arrPopUp.Remove("Gp");
    		}
    		else if(m_arrPopUp.ContainsKey("Grenade"))
    		{
				GameObject objPopUp				= (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Grenade"));
				objPopUp.SendMessage("SetControl", gameObject);
				objPopUp.SendMessage("SetCamera", Camera.main);

				SetScript(false);
    			
    			m_arrPopUp.Remove("Grenade");
    		}
    	}
    	else
    	{
			// 업그레이드 UI 관련 수치 셋팅, 레벨업만 할 경우에 대한 대비
			ChangeUserMp();
			ChangeItem();
			
			// SetScript(true) calls ChangeItem again and resets the ad banner.
			SetScript(true);
    	}
    }
    
    //=========================================================
    // 무기레벨 업에 대한 목표달성 체크
    //=========================================================
    private void ObjectiveGunLevel(int iLevel)
    {
    	// Scans every difficulty group of the current set for kind 3 objectives not yet succeeded.
    	// Such an objective is met when the new level reaches iValue1 and, if iValue2 is 0 or
    	// more, GetGunLevelCount returns at least iValue2. With a negative iValue2 the level alone
    	// is enough.
    	for(int i = 0; i < GameSetting.MAX_DIFICULTY; i++)
    	{
    		System.Collections.ArrayList arrObjective	= GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, i);
    		
    		for(int j = 0; j < arrObjective.Count; j++)
    		{
    			ObjectiveData objective = arrObjective[j] as ObjectiveData;
				
    			if(3 == objective.iKind)
    			{
    				// 이미 성공한 항목이면 통과
    				if(objective.Success)
    					continue;
    					
    				// 무기 레벨업이면 통과    				
    				if(objective.iValue1 <= iLevel)
    				{
    					// 무기 레벨업에 따른 무기 갯수 확인
    					if(0 <= objective.iValue2)
    					{
    						int nCount		= GameManager.instance.GetGunLevelCount(GameManager.instance.Set, objective.iValue1);
    					
							if(objective.iValue2 <= nCount)
							{
								objective.Success	= true;
								// Each newly met objective is marked and announced once; its
								// Success flag skips it on later checks.
								m_objObjective.SendMessage("NotificationObjective", Language.Get(objective.AddressStr));
							}
						}
						else
						{
							objective.Success	= true;
							m_objObjective.SendMessage("NotificationObjective", Language.Get(objective.AddressStr));
						}
    				}
    			}
    		}
    	}
    }
    
	//=========================================================
	// 스크립트 on/off
	//=========================================================
	private void SetScript(bool bOn)
	{
		// Disabling stops Update, so no input or scrolling runs while a popup is open.
		enabled = bOn;
		
		if(bOn)
		{
			ChangeItem();
			
			// 광고 배너 변경
			GameSetting.instance.DestoryAd();
			
			// On enable the banner is recreated. After a failed mission, Ad gets 30.0f and the
			// popcorn ad is shown at POPICORN_X, POPICORN_Y; OnDisable hides it again.
			if(!GameManager.instance.m_bMissionFailed)
			{
				GameSetting.instance.Ad(0.0f , false);
			}
			// Mission 실패시
			else
			{
				GameSetting.instance.Ad(30.0f , false);
				GameSetting.instance.ViewAdPopCorn(POPICORN_X, POPICORN_Y);
			}
		}
	}

	//=========================================================
	// 사용자 경험치 화면표시 갱신
	//=========================================================
	private void ChangeUserMp()
	{
		// Finds the Text_NumGp label by name on each call and shows ViewGp in it.
		TextMesh txt		= GameObject.Find("Text_NumGp").GetComponent<TextMesh>();
		txt.text			= GameManager.instance.ViewGp.ToString();
	}
	
	private void OnDisable()
	{
		// Clears the failure flag when the store is left (a popup that disables this script has set
		// enabled false first), and unsubscribes purchase handlers so a disabled store receives no
		// callbacks.
		if(enabled) GameManager.instance.m_bMissionFailed	= false;
		GameSetting.instance.UnViewAdPopCorn();

		IABAndroidManager.purchaseSucceededEvent	-= AndroidPurchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent	-= AndroidPurchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent		-= AndroidPurchaseFailedEvent;

		TstoreManager.purchaseSucceededEvent		-= AndroidPurchaseSucceededEvent;
	}
	
#region purchase callbacks

	// successful non-consumable purchase or restore
	private void SuccesNonConsumable( SItem sItem )
	{
		// update our GameState so we know we've purchased this feature now
		sItem.Purchased		= true;
		
		// equip the item
		sItem.Equip			= true;
	}


	/// <summary>
	/// Handles successful purchase event from our InAppPurchaseManager
	/// </summary>
	/// <param name="productIdentifier">Product identifier.</param>
	/// <param name="receipt">Receipt.</param>
	void ItemPurchaseSuccessful( string productIdentifier, string receipt, int quantity )
	{
		// Forwards to the same refresh as the Android handlers.
		PurchaseSucceededEvent(productIdentifier);
	}
	/// <summary>
	/// Failure and cancellation change nothing; the slots keep their previous state.
	/// </summary>
	private void AndroidPurchaseFailedEvent (string productId)
	{
	}
	
	private void AndroidPurchaseCancelledEvent (string productId)
	{
	}
	
	private void AndroidPurchaseSucceededEvent( string productId )
	{
		PurchaseSucceededEvent(productId);
	}
	
	private void PurchaseSucceededEvent(string productId)
	{
		// A success refreshes slot text and icons from GameManager's item data and then re-reads
		// the current item, so any change GameManager made to that data is shown.
		Debug.Log ("ChangeItem");
		ChangeItem();
		SetCurrentItem();
	}
#endregion


	//=========================================================
	// 마지막에 구매했던 아이템 위치로 이동
	//=========================================================
	private void SetItemPosition()
	{
		// Collects consumables and unpurchased items as candidates. It picks one at random and
		// jumps the list left by 480 per index without animating, e.g. index 3 moves it by -1440.
		System.Collections.ArrayList arrSale	= new System.Collections.ArrayList();
				
		for(int i = 0; i < m_arrItemData.Length; ++i)
		{
			SItem sItem	= m_arrItemData[i];

			if(sItem.bConsume)
			{
				arrSale.Add(i);
				continue;
			}
			
			if(!sItem.Purchased)
			{
				arrSale.Add(i);
			}
		}
		
		// The integer upper bound is exclusive, so every index in arrSale can be chosen.
		int iRandom		= UnityEngine.Random.RandomRange(0, arrSale.Count);
		m_iSelectItem	= (int)arrSale[iRandom];

		Vector3 vPosiion	= transform.position;
		vPosiion.x			-= ITEM_INTERVAL * m_iSelectItem;

		transform.position	= vPosiion;

		SetCurrentItem();
	}

	//=========================================================
	// 구매가능 아이템 클릭시 처리되는 함수
	//=========================================================
	private void ItemNonConsume()
	{
		// 구매 목록
		if(!m_Item.Purchased)
		{
		
			// In test mode the purchase is applied locally at once; otherwise PurchaseItem starts
			// a store purchase and the refresh waits for a success event.
			if(GameManager.instance.Test())
			{
				SuccesNonConsumable(m_Item);
				ChangeItem();
				SetCurrentItem();
			}
			else
			{
				GameSetting.instance.PurchaseItem(m_Item.strProductID);
			}
		}
		// 장착 목록
		else
		{
			// Already bought: the button toggles equipment instead.
			m_Item.Equip	= !m_Item.Equip;
		}
	}

	//=========================================================
	// 사용자 아이템 리스트 갱신
	//=========================================================
	private void ChangeItem()
	{
		// Re-reads the item data on each call; index 10 is the gacha slot and has nothing to
		// refresh.
		m_arrItemData		= GameManager.instance.ItemData;
		for(int i = 0; i < 11; i++)
		{
			if(10 == i)
			{
				continue;
			}
			
			SItem sItem			= m_arrItemData[i];

			GameObject objSlot	= m_arrItemSlot[i];
			
			

			ExText obTxt		= objSlot.transform.FindChild("Text_ItemName").GetComponent<ExText>();
			obTxt.SetText(Language.Get(sItem.strName));
			

			ExText exObjPrice	= objSlot.transform.FindChild("Text_ItemPrice").GetComponent<ExText>();
			exObjPrice.SetText(sItem.strPrice);
			
			// Sold-out and GP markers are reset on each refresh and turned back on only where they
			// apply; slots 6 and 7 always show the GP marker.
			objSlot.transform.FindChild("Text_SoldOut").renderer.enabled	= false;
			objSlot.transform.FindChild("Gp").renderer.enabled				= false;
			
			if(6 == i || 7 == i)
			{
				objSlot.transform.FindChild("Gp").renderer.enabled			= true;
			}

			// Price text is visible only for non-consumables here; sold-out items hide it again
			// below.
			GameManager.instance.SetView(objSlot.transform.FindChild("Text_ItemPrice").gameObject, !sItem.bConsume);

			GameObject objEquip	= objSlot.transform.FindChild("Store_Equip").gameObject;
			GameManager.instance.SetView(objEquip, sItem.Equip);

			GameObject objAmount	= objSlot.transform.FindChild("Text_Amount").gameObject;
			objAmount.renderer.enabled					= false;

			GameObject objEquipText		= objSlot.transform.FindChild("Text_Equip").gameObject;
			objEquipText.renderer.enabled	= false;

			GameObject objEquipTextShadow		= objSlot.transform.FindChild("Text_EquipShadow").gameObject;
			objEquipTextShadow.renderer.enabled	= false;
					
			// Five description lines per slot, localised from Address plus 1..5, each with a
			// shadow copy.
			for(int j = 1; j <= 5; j++)
			{
				ExText exItem		= objSlot.transform.FindChild("Text_Item" + j.ToString()).GetComponent<ExText>();
				ExText exItemShadow	= objSlot.transform.FindChild("Text_Item" + j.ToString() + "Shadow").GetComponent<ExText>();
				exItem.SetText(Language.Get(sItem.Address + j.ToString()));
				exItemShadow.SetText(Language.Get(sItem.Address + j.ToString()));
			}

			if(!sItem.bConsume)
			{
				// Non-consumables are shown by their current level-up version, so the purchased
				// and equipped states come from that item.
				sItem		= GameManager.instance.GetLevelUpItem(sItem);

				if(sItem.Purchased)
				{
					ExText exObjEquipText		= objEquip.transform.FindChild("Text_Equip").GetComponent<ExText>();
					ExText exObjEquipShadow		= objEquip.transform.FindChild("Text_EquipShadow").GetComponent<ExText>();

					// iType 9 shows the equip text without the equip button. Other types show the
					// button, labelled unequip or equip by state.
					if(9 == sItem.iType)
					{
						GameManager.instance.SetView(objEquip, false);
						objEquipText.renderer.enabled	= true;
					}
					else
					{
						GameManager.instance.SetView(objEquip, true);
						objEquipText.renderer.enabled	= sItem.Equip;
						objEquipTextShadow.renderer.enabled = sItem.Equip;
						
						if(sItem.Equip)
						{
							exObjEquipText.SetText(Language.Get("store_unequip"));
							exObjEquipShadow.SetText(Language.Get("store_unequip"));
						}
						else
						{
							exObjEquipText.SetText(Language.Get("store_equip"));
							exObjEquipShadow.SetText(Language.Get("store_equip"));
						}
					}
					
					// An item that cannot level up, or is at max level, counts as sold out: the
					// buy button and price are hidden.
					if(!GameSetting.instance.IsLevelUpItem(sItem))
					{
						GameManager.instance.SetView(objSlot.transform.FindChild("Store_Buy").gameObject, false);
						objSlot.transform.FindChild("Text_SoldOut").renderer.enabled	= true;
						GameManager.instance.SetView(exObjPrice.gameObject, false);
					}
					else if(GameSetting.instance.IsMaxLevel(sItem))
					{
						GameManager.instance.SetView(objSlot.transform.FindChild("Store_Buy").gameObject, false);
						objSlot.transform.FindChild("Text_SoldOut").renderer.enabled	= true;
						GameManager.instance.SetView(exObjPrice.gameObject, false);
					}				
				}
			}
		}

		// Small icons are rebuilt last so they match the refreshed item data.
		ChanageSmalItem();
	}

	//=========================================================
	// 슬롯 스크롤
	//=========================================================
	private void Scroll()
	{
		// Ignored while a scroll is already running.
		if(m_bScroll)
			return;
		
		m_bScroll			= true;
		// fDistance is how far the list sits from a slot stop, e.g. x -4000 against left -4560
		// gives 560 % 480 = 80.
		var fDistance		= Mathf.Abs(transform.position.x - m_vLeft.x) % ITEM_INTERVAL;

		// A list right of the base position targets +480, a list left of it targets -480. When the
		// list is more than 2 units off a stop, the sign of fDeltaX sets the direction instead.
		m_fDir				= transform.position.x > m_vBasePosition.x ? 1.0f : -1.0f;

		// 플링크 상태이면 , 연속 스크롤시
		if((0.15f < (m_fTouchTime + 0.8f)) && (2.0f < fDistance))
		{
			if(0.0f < fDeltaX)
			{
				m_fDir			= 1.0f;
			}
			else
			{
				m_fDir			= -1.0f;
			}
		}
		
		ButtonScroll();
	}
	
	private void AutoScroll()
	{
		// 스크롤이 되고 있을 때
		if(m_bScroll)
		{
			var vMove		= transform.position;
			vMove.x			+= (m_fScrollSpeed * Time.deltaTime * m_fDir);

			// Moves toward m_vTarget by speed * deltaTime and snaps onto it once reached or
			// passed, so the list always stops exactly on a slot.
			bool bArrived		= (m_fDir > 0) ? vMove.x >= m_vTarget.x : vMove.x <= m_vTarget.x;
			if(bArrived)
			{
				m_bScroll	= false;
				vMove.x		= m_vTarget.x;
			}
			
			transform.position = vMove;
		}
	}

	private void ButtonScroll()
	{
		// Targets exactly one slot from the base position, however far the finger dragged.
		m_vTarget		= m_vBasePosition;
		
		// 좌우 버튼 클릭시 구매 아이템의 선택(오른쪽, 왼쪽)
		if(1.0f == m_fDir)
		{
			m_vTarget.x		+= ITEM_INTERVAL;
		}
		else
		{
			m_vTarget.x		-= ITEM_INTERVAL;
		}
		
		// Targets past an end are clamped, and the direction points back toward that end. When the
		// list is already at an end, the target equals the position, the speed is 0 and AutoScroll
		// finishes on its first frame.
		if(m_vLeft.x > m_vTarget.x)
		{
			m_vTarget.x		= m_vLeft.x;
			m_fDir			= 1.0f;
		}

		if(m_vRight.x < m_vTarget.x)
		{
			m_vTarget.x		= m_vRight.x;
			m_fDir			= -1.0f;
		}

		// 몇 번째 슬롯인지 계산(절대값)
		m_iSelectItem		= Mathf.Abs((int)((m_vTarget.x - m_vRight.x) / ITEM_INTERVAL));

		// 스크롤 속도 계산
		m_fScrollSpeed		= Mathf.Abs(m_vTarget.x - transform.position.x) / GameSetting.SCROLL_MOVETIME;

		// Example: base 240 with dir -1 gives target -240 and index |(-240-240)/480| = 1. The
		// speed is 480 / SCROLL_MOVETIME, so every scroll takes SCROLL_MOVETIME whatever the
		// distance.
		SetCurrentItem();
	}

	//=========================================================
	// 구매 아이템 작동 함수
	//=========================================================
	private void PurchaseFunc(SItem sSelectItem)
	{
		m_Item	= sSelectItem;
		
		// Non-consumables go through ItemNonConsume. Consumables of iType 6, 8 and 7 queue their
		// popup, and SetPopUp shows it at once unless a higher-priority key is still queued.
		if(!sSelectItem.bConsume)
		{
			ItemNonConsume();
		}
		else
		{
			if(6 == sSelectItem.iType)
			{
				m_arrPopUp.Add("BulletTime", true);
			}
			else if(8 == sSelectItem.iType)
			{
				m_arrPopUp.Add("Gp", true);
			}
			else if(7 == sSelectItem.iType)
			{
				m_arrPopUp.Add("Grenade", true);
			}

			SetPopUp();
		}
	}

	//=========================================================
	// 선택된 Slot 확인을 위한 버튼
	//=========================================================
	private SItem GetPuchaseItem(string strParent)
	{
		// Maps the tapped slot's name back to its item; an unmatched name falls back to item 0.
		SItem sTemp	= m_arrItemData[0];

		string[] strSlotName	= new string[] {"Slot0", "Slot1", "Slot2", "Slot3", "Slot4", "Slot5", "Slot6", "Slot7", "Slot8", "Slot9", "Slot10"};

		for(int i = 0; i < 11; ++i)
		{
			if(strParent == strSlotName[i])
			{
				return m_arrItemData[i];
			}
		}

		return sTemp;
	}
	
	private void Quit()
	{
		// From Store to MainGameItem
		if(!GameManager.instance.m_bMissionFailed)
		{
			// Outside a failed mission, returns to the scene recorded in S_PRESCENE and records
			// the store as the new previous scene; after a failure it goes to the mission scene.
			Camera.main.SendMessage("StarNextLevel", GameSetting.instance.S_PRESCENE);
			GameSetting.instance.S_PRESCENE = GameSetting.S_STORE;
		}
		else
		{
			Camera.main.SendMessage("StarNextLevel", GameSetting.S_MISSION);
		}
	}

	private void UpdateInput()
	{
		// 윈도우즈에서 종료
		if(Input.GetKeyDown(KeyCode.Escape))
    	{
    		Quit();
    		return;
    	}
		// A touch that begins on an arrow starts a one-slot button scroll at once; any other
		// begin, hit or not, starts a drag.
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch	= iPhoneToMouse.GetTouch(0);
			
			if(touch.phase == TouchPhase.Began)
			{
				RaycastHit hit;
				Ray ray	= Camera.main.ScreenPointToRay(touch.position);

				if(Physics.Raycast(ray, out hit))
				{
					// The select sound plays for any collider hit, not only for buttons.
					Camera.main.audio.clip = m_sndSelect;
					Camera.main.audio.Play();
					
					string strObjName				= hit.collider.gameObject.name;
					if("Arrow_Left" == strObjName)
					{
						m_vBasePosition				= transform.position;
						m_bScroll					= true;
						m_fDir						= -1.0f;
						ButtonScroll();
						return;
					}
					else if("Arrow_Right" == strObjName)
					{
						m_vBasePosition				= transform.position;
						m_bScroll					= true;
						m_fDir						= 1.0f;
						ButtonScroll();
						return;
					}
				}

				touchPosition						= touch.position;

				SetTouch();
			}
			
			else if(touch.phase == TouchPhase.Moved)
			{
				if(m_bTouch)
				{
					// While dragging, the list follows the finger horizontally from where it was
					// when the touch began.
					fDeltaX							= touch.position.x - touchPosition.x;
					m_vMove							= m_vBasePosition + new Vector3(fDeltaX, 0.0f);

					transform.position				= m_vMove;
				}
				else
                {
                    // A move without a registered begin starts the drag from here.
                    touchPosition		= touch.position;
                    SetTouch();
				}
			}
			
			else if(touch.phase == TouchPhase.Ended)
			{
				if(m_bTouch)
				{
					m_bTouch	= false;
				}
				else
				{
					// A touch end with no active drag is ignored.
					return;
				}

				RaycastHit hit;
				// A release that moved less than MAX_MOVEVALUE counts as a tap on whatever the ray
				// hits; a longer one becomes a one-slot scroll.
				Ray ray									= Camera.main.ScreenPointToRay(touch.position);

				// 터치 인지 스크롤인지 판단(5픽셀 이하이면 터치로 인정)
				if(GameSetting.MAX_MOVEVALUE > Mathf.Abs(fDeltaX))
				{
					// 터치가 맞을 경우
					if(Physics.Raycast(ray, out hit))
					{
						Camera.main.audio.clip			= m_sndSelect;
						Camera.main.audio.Play();
						
						// 선택된 아이템의 위치 확인
						string strObjName				= hit.collider.gameObject.name;

						if("Store_Buy" == strObjName)
						{
							// 클릭된 Slot번호가 어디인가?
							string strParent					= hit.collider.gameObject.transform.parent.name;

							// Sale 항목이면 구매 가능 상태
							SItem sSelectItem					= GetPuchaseItem(strParent);

							if(!m_bScroll)
							{
								m_fPurchaseTime						= 0.0f;

								// The slots are refreshed after every purchase attempt, including
								// one still waiting for a store callback.
								PurchaseFunc(sSelectItem);
								ChangeItem();
							}
						}
						else if("Store_Gacha" == strObjName)
						{
							if(!m_bScroll)
							{
								// Input is disabled before the gacha popup opens.
								SetScript(false);
								m_objPopUpManager.CreatePopUp(POPUP_CATEGORY.POPUP_GACHA, gameObject, "");
							}
						}
						else if("Store_Equip" == strObjName)
						{
							if(!m_bScroll)
							{
								// Equip toggles the level-up version of the centred item, not the
								// tapped slot's item; the display refreshes only if that item is
								// purchased.
								SItem sSelectItem					= GameManager.instance.GetLevelUpItem(m_Item);
								sSelectItem.Equip					= !sSelectItem.Equip;

								if(sSelectItem.Purchased)
								{
									ChangeItem();
								}
							}
						}
						else if("Revenge" == strObjName)
						{
							// Revenge loads the game scene directly.
							Camera.main.SendMessage("StarNextLevel", GameSetting.instance.SCENE_GAME);
						}
						else if("Quit" == strObjName)
						{
							Quit();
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
	
	private void SetTouch()
	{
		// Starting a touch resets the drag delta, records the list's position as the drag base and
		// clears the scroll flag.
		fDeltaX								= 0;
		m_vBasePosition						= transform.position;
		m_bScroll							= false;
		m_fTouchTime						= 0.15f;

		m_bTouch							= true;
	}

	//=========================================================
	// 업데이트
	//=========================================================
	private void Update()
	{
		// While a scroll animates, input is not read, so taps and drags wait until it stops.
		if(m_bScroll)
		{
			AutoScroll();
			return;
		}

		UpdateInput();
	}
}
