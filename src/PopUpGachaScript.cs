/*
 * Runs the gacha machine, where spending GP_GACHA Gp draws one of eight BlitTime or Grenade
 * prizes. A tap on Buy with enough Gp takes the cost, starts the UI_gachapon animation and locks
 * input with m_bPressGacha. Gamble then disables the script, rolls the prize, opens the result
 * popup and grants the reward. The result popup's SetScript(true) unlocks input. With too little
 * Gp, Buy opens the Gp store instead, and its SetPopUp reply refreshes the balance and enables
 * this popup again.
 */
using UnityEngine;

public class PopUpGachaScript : MonoBehaviour
{
	const int GP_GACHA = 9900;
	GameObject m_objControl;
	
	public AudioClip m_sndSelect;
	public AudioClip m_sndRotation;
	
	TextMesh m_txtGp;
	bool	 m_bPressGacha;
	int[] m_arrGacha = new int[8];
	
	/// <summary>
	/// The weights are percentages that add up to 100, with running totals 15, 30, 45, 68, 88, 96,
	/// 99 and 100. Index 7, the 100-grenade prize, therefore has a 1 in 100 chance.
	/// </summary>
	float[] arrProbability = new float[8]{15.0f, 15.0f, 15.0f, 23.0f, 20.0f, 8.0f, 3.0f, 1.0f};
	
	void Start () 
	{
		GameSetting.instance.DestoryAd();
		
		m_bPressGacha = false;
		
		SetObject();
		ChangeGp();
	}
	
	void SetObject()
	{
		GameObject objGp = transform.FindChild("Bar_Upper").gameObject.transform.FindChild("Text_NumGp").gameObject;
		m_txtGp = objGp.GetComponent<TextMesh>();
	}
	
	void ChangeGp()
	{
		m_txtGp.text = GameSetting.instance.CommaCount( GameManager.instance.Gp );
	}
	
	void Quit()
	{
		m_objControl.SendMessage("SetPopUp");
		Destroy(gameObject);
	}
	
	void SetScript(bool bOn)
	{
		enabled = bOn;
		
		// Enabling also clears the lock set by a Buy tap, so the machine can be used again after
		// the result popup closes.
		if(bOn)
		{
			m_bPressGacha = false;
			animation.Play("UI_gachapon_default");
		}
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	void TestGamble()
	{
		float fProbability = Random.RandomRange(0.0f, 100.0f);
		float fTotalProbability = 0.0f;
		
		int iChoose = 0;
		
		for(int i = 0; i < arrProbability.Length; i++)
		{
			fTotalProbability += arrProbability[i];
			
			if(fTotalProbability >= fProbability)
			{
				iChoose = i;
				break;
			}
		}
		
		m_arrGacha[iChoose]++;
	}
	
	void Gamble()
	{
		SetScript(false);
		
		float fProbability = Random.RandomRange(0.0f, 100.0f);
		float fTotalProbability = 0.0f;
		
		int iChoose = 0;
		
		// Picks the first index whose running total reaches the roll. A roll of 50.0 passes 45 and
		// stops at 68, which chooses index 3, 10 grenades.
		for(int i = 0; i < arrProbability.Length; i++)
		{
			fTotalProbability += arrProbability[i];
			
			if(fTotalProbability >= fProbability)
			{
				iChoose = i;
				break;
			}
		}
		
		// The UI_gachapon animation calls Gamble when it ends.
		GameObject objPopUp = (GameObject)Instantiate(Resources.Load("Common/PopUp/Gachapon_result"));
		// Parented to the main camera 7 units ahead, so it stays in view regardless of where this
		// popup is.
		objPopUp.transform.parent = Camera.main.transform;
		objPopUp.transform.localPosition = new Vector3(0.0f,0.0f,7.0f);
		objPopUp.SendMessage("SetControl", gameObject);
		
		objPopUp.SendMessage("SetItem", iChoose);
		
		// Even indices add BlitTime and odd ones add Grenade, in the same order as the labels in
		// PopUpGachaResultScript.
		switch(iChoose)
		{
		case 0: GameManager.instance.BlitTime += 5; break;
		case 2: GameManager.instance.BlitTime += 10; break;
		case 4: GameManager.instance.BlitTime += 30; break;
		case 6: GameManager.instance.BlitTime += 100; break;
		case 1: GameManager.instance.Grenade += 5; break;
		case 3: GameManager.instance.Grenade += 10; break;
		case 5: GameManager.instance.Grenade += 30; break;
		case 7: GameManager.instance.Grenade += 100; break;
		}
	}
	
	void SetPopUp()
	{
		ChangeGp();
		
		GameManager.instance.SetView(gameObject, true);
		SetScript(true);
	}
	
	void Update () 
	{
		// All input is ignored from a successful Buy until SetScript(true) clears the flag.
		if(m_bPressGacha){return;}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}

		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if(touch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				
				if (Physics.Raycast (ray, out hit)) 
				{
					audio.clip = m_sndSelect;
					audio.Play();
					
					if("Quit" == hit.collider.gameObject.name)
					{
						Quit();
					}
					
					if("Buy" == hit.collider.gameObject.name)
					{
						if(GP_GACHA <= GameManager.instance.Gp)
						{
							animation.Play("UI_gachapon");
							m_bPressGacha = true;
							

							// The cost is taken at the tap, before the animation ends and Gamble
							// grants the prize.
							GameManager.instance.Gp -= GP_GACHA;
							audio.clip = m_sndRotation;
							audio.Play();
							ChangeGp();
						}
						else
						{
							// Hides this popup and stops its Update while the Gp store is open.
							// The store's SetPopUp reply refreshes the balance and undoes both
							// steps.
							GameManager.instance.SetView(gameObject, false);
						
							GameObject objPopUp = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));
							objPopUp.transform.parent = transform;
							objPopUp.transform.localPosition = Vector3.zero;
							
							objPopUp.SendMessage("SetControl", gameObject);
							objPopUp.SendMessage("SetCamera", Camera.main);
							
							SetScript(false);
							
							audio.clip = m_sndSelect;
							audio.Play();
						}
					}
				}
			}
		}
	}
}
