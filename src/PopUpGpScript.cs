/*
 * Shows the Gp store popup: the current Gp, the prices of four Gp packs and the buttons to buy
 * them. The opener must send SetControl and SetCamera before any tap is handled. Start subscribes
 * to both purchase-success events so that a finished purchase refreshes the balance label. Each
 * Store_Buy tap starts a store purchase for one of items (8,1) to (8,4). Cancel or Escape calls
 * Quit, which sends SetPopUp to the opener, destroys the popup and removes the event handlers.
 */
using UnityEngine;

public class PopUpGpScript : MonoBehaviour
{
	GameObject m_objControl;
	Camera m_cCamera;
	
	public AudioClip m_sndSelect;

	void Start ()
	{
		IABAndroidManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;	
		TstoreManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
		
		ChangeGp();
		
		SetCharge();
	}
	
	void SetScript(bool bOn)
	{
		enabled = bOn;
	}
	
	void SetCharge()
	{
		// Pack n of this popup is store item (8,n), the same mapping the Store_Buy taps use.
		SItem kItem1 = GameManager.instance.GetItem(8,1);
		SItem kItem2 = GameManager.instance.GetItem(8,2);
		SItem kItem3 = GameManager.instance.GetItem(8,3);
		SItem kItem4 = GameManager.instance.GetItem(8,4);
		
		GameObject objBuy1 = transform.FindChild("Store_Buy1").gameObject;
		GameObject objBuy2 = transform.FindChild("Store_Buy2").gameObject;
		GameObject objBuy3 = transform.FindChild("Store_Buy3").gameObject;
		GameObject objBuy4 = transform.FindChild("Store_Buy4").gameObject;
		
		objBuy1.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(kItem1.strPrice);
		objBuy2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(kItem2.strPrice);
		objBuy3.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(kItem3.strPrice);
		objBuy4.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(kItem4.strPrice);
	}
		
	/// <summary>
	/// Only refreshes the label; this handler adds no Gp.
	/// </summary>
	void AndroidPurchaseSucceededEvent(string productId)
	{
		ChangeGp();
	}
		
	void ItemPurchaseSuccessful(string productIdentifier, string receipt, int quantity)
	{
		ChangeGp();
	}

	void ChangeGp()
	{
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.ViewGp.ToString();
	}

	void Quit()
	{
		m_objControl.SendMessage("SetPopUp");
		// Destroy only takes effect at the end of the frame, so the lines after it still run.
		// Removing the handlers stops the static events from keeping a delegate to the destroyed
		// popup.
		Destroy(gameObject);
		
		IABAndroidManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
		TstoreManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
		
		// Played apart from this object, whose AudioSource goes with it at the end of the frame.
		AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
	}

	void Update ()
	{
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
				
				// m_cCamera is null until SetCamera arrives from the opener.
				Ray ray = m_cCamera.ScreenPointToRay(touch.position);
				
				if (Physics.Raycast (ray, out hit)) 
				{
					if("Cancel" == hit.collider.gameObject.name)
					{
						Quit();
					}
				
					if("Store_Buy1" == hit.collider.gameObject.name)
					{
						SItem kItem1 = GameManager.instance.GetItem(8,1);
						
						GameSetting.instance.PurchaseItem( kItem1.strProductID );
						
						// When GameManager.instance.Test() returns true, the pack's iPurchaseCount
						// is also added here at once and shown; e.g. a pack of 1000 lifts 500 Gp
						// to 1500.
						if(GameManager.instance.Test())
						{
							GameManager.instance.Gp += kItem1.iPurchaseCount;
						
							ChangeGp();
						}
							
						audio.clip = m_sndSelect;
						audio.Play();
					}
				
					if("Store_Buy2" == hit.collider.gameObject.name)
					{
						SItem kItem2 = GameManager.instance.GetItem(8,2);
						
						GameSetting.instance.PurchaseItem( kItem2.strProductID );
							
						if(GameManager.instance.Test())
						{
							GameManager.instance.Gp += kItem2.iPurchaseCount;

							ChangeGp();
						}
							
						audio.clip = m_sndSelect;
						audio.Play();
					}
				
					if("Store_Buy3" == hit.collider.gameObject.name)
					{
						SItem kItem3 = GameManager.instance.GetItem(8,3);
						
						GameSetting.instance.PurchaseItem( kItem3.strProductID );
							
						if(GameManager.instance.Test())
						{
							GameManager.instance.Gp += kItem3.iPurchaseCount;
						
							ChangeGp();
						}
							
						audio.clip = m_sndSelect;
						audio.Play();
					}
				
					if("Store_Buy4" == hit.collider.gameObject.name)
					{
						SItem kItem4 = GameManager.instance.GetItem(8,4);
						
						GameSetting.instance.PurchaseItem( kItem4.strProductID );
							
						if(GameManager.instance.Test())
						{
							GameManager.instance.Gp += kItem4.iPurchaseCount;
						
							ChangeGp();
						}
							
						audio.clip = m_sndSelect;
						audio.Play();
					}
				}
			}
		}
	}
	
	void SetControl(GameObject objControl){m_objControl = objControl;}
	void SetCamera(Camera cCamera){m_cCamera = cCamera;}
}
