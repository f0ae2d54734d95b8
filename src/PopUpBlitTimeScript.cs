/*
 * Shows the BlitTime store popup: the Gp balance, the owned BlitTime count and three ways to get
 * more. Start fills the texts and store prices and subscribes to the purchase-success events of
 * IABAndroidManager and TstoreManager; their handler refreshes both counts. Update reads taps
 * through the camera sent with SetCamera. Store_Buy1 trades Gp for BlitTime directly, Store_Buy2
 * and Store_Buy3 start store purchases, and Charge opens the Gp store on top and disables this
 * script. Cancel unsubscribes the handlers and sends SetPopUp to the object from SetControl.
 * SetPopUp is also the reply a child popup sends to show and enable this one again.
 */
using UnityEngine;

public class PopUpBlitTimeScript : MonoBehaviour
{
	const int GP_BLITTIME = 2500;
	const int BLITTIME_COUNT = 5;
	
	GameObject m_objControl;
	GameObject m_objSmallIcon;
	Camera m_cCamera;
	
	public AudioClip m_sndSelect;

	void Start () 
	{
		m_objSmallIcon = transform.FindChild("SmallItem").gameObject;
		// The icon uses item category 6, the same category whose products SetCharge prices.
		m_objSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, 6);
		ChangeGp();
		ChangeBlitTime();
		
		SetCharge();
		
		IABAndroidManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;	
		TstoreManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
	}
	
	/// <summary>
	/// Prices come from store items (6,1) and (6,2), the same entries Update buys through
	/// Store_Buy2 and Store_Buy3.
	/// </summary>
	void SetCharge()
	{
		SItem kItem1 = GameManager.instance.GetItem(6,1);
		SItem kItem2 = GameManager.instance.GetItem(6,2);
		
		GameObject objBuy2 = transform.FindChild("Store_Buy2").gameObject;
		GameObject objBuy3 = transform.FindChild("Store_Buy3").gameObject;
		
		objBuy2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(kItem1.strPrice);
		objBuy3.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(kItem2.strPrice);
	}
	
	/// <summary>
	/// Brightens the Store_Buy1 texts and button when the Gp balance is above GP_BLITTIME and dims
	/// them otherwise. ChangeBlitTime calls it, so it is checked again after every balance change
	/// that goes through there.
	/// </summary>
	void SetColorChange()
	{
		GameObject objBuy = transform.FindChild("Store_Buy1").gameObject;
		
		if(GP_BLITTIME < GameManager.instance.Gp)
		{
			objBuy.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.1289f, 0.9336f, 0.9258f, 1.0f);
			objBuy.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(1.0f, 0.7734f, 0.0f, 1.0f);
		
			GameObject objBuyImage = objBuy.transform.FindChild("Store_Buy").gameObject;
			objBuyImage.GetComponent<Sprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			objBuyImage.GetComponent<Sprite>().SetLeftPixel();
			objBuyImage.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			objBuyImage.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			objBuyImage.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0.0f,0.0f,0.0f,0.5f);
			objBuyImage.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}
		else
		{
			objBuy.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.375f, 0.375f, 0.375f, 1.0f);
			objBuy.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(0.375f, 0.375f, 0.375f, 1.0f);
		
			GameObject objBuyImage = objBuy.transform.FindChild("Store_Buy").gameObject;
			objBuyImage.GetComponent<Sprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
			objBuyImage.GetComponent<Sprite>().SetLeftPixel();
			objBuyImage.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.1875f, 0.1875f, 0.1875f, 0.5f);
			objBuyImage.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			objBuyImage.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0.0f,0.0f,0.0f,0.5f);
			objBuyImage.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}
	}
	
	/// <summary>
	/// This class never credits store purchases, so the labels are refreshed when a success event
	/// fires rather than right after PurchaseItem.
	/// </summary>
	void AndroidPurchaseSucceededEvent(string productId)
	{
		ChangeGp();
		ChangeBlitTime();
	}
		
	void ItemPurchaseSuccessful(string productIdentifier, string receipt, int quantity)
	{
		ChangeGp();
		ChangeBlitTime();
	}

	void ChangeBlitTime()
	{
		m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = GameManager.instance.ViewBlitTime().ToString();
		
		SetColorChange();
	}

	void ChangeGp()
	{
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.ViewGp.ToString();
	}

	/// <summary>
	/// Setting enabled to false stops Update, so this popup ignores taps while a child popup is on
	/// top.
	/// </summary>
	void SetScript(bool bOn)
	{
		enabled = bOn;
	}
		
	void Update () 
	{
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if(touch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				
				// m_cCamera stays null until SetCamera is called, so the opener must send it
				// before the first tap ends.
				Ray ray = m_cCamera.ScreenPointToRay(touch.position);
				
				if (Physics.Raycast (ray, out hit)) 
				{
					if("Cancel" == hit.collider.gameObject.name)
					{
						// Destroy only takes effect at the end of the frame, so the unsubscribing,
						// the SetPopUp message and transform.position below still run. Without the
						// unsubscribing, the static events would keep a delegate to this popup
						// after it is destroyed.
						Destroy(gameObject);
						
						IABAndroidManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
						TstoreManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
						
						m_objControl.SendMessage("SetPopUp");
						AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
					}
				
					if("Store_Buy1" == hit.collider.gameObject.name)
					{
						if(GP_BLITTIME < GameManager.instance.Gp)
						{
							// For example, 3000 Gp drops to 500 and BlitTime goes up by 5.
							GameManager.instance.Gp -= GP_BLITTIME;
							GameManager.instance.BlitTime += BLITTIME_COUNT;
							ChangeGp();
							ChangeBlitTime();
							
							audio.clip = m_sndSelect;
							audio.Play();
						}
					}
				
					if("Store_Buy2" == hit.collider.gameObject.name)
					{
						SItem kItem1 = GameManager.instance.GetItem(6,1);
						// This only starts the purchase; the labels are refreshed later by
						// AndroidPurchaseSucceededEvent.
						GameSetting.instance.PurchaseItem( kItem1.strProductID );
							
						audio.clip = m_sndSelect;
						audio.Play();
					}
				
					if("Store_Buy3" == hit.collider.gameObject.name)
					{
						SItem kItem2 = GameManager.instance.GetItem(6,2);
						GameSetting.instance.PurchaseItem( kItem2.strProductID );
							
						audio.clip = m_sndSelect;
						audio.Play();
					}
				
					if("Charge" == hit.collider.gameObject.name)
					{
						// Hides this popup and disables its script while the Gp store is open. The
						// store is parented here and is given this object and the camera, and its
						// SetPopUp reply undoes both steps.
						GameManager.instance.SetView(gameObject, false);
						
						GameObject objPopUp = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));
						objPopUp.transform.parent = transform;
						objPopUp.transform.localPosition = Vector3.zero;
						objPopUp.SendMessage("SetControl", gameObject);
						objPopUp.SendMessage("SetCamera", m_cCamera);
						
						SetScript(false);
						
						audio.clip = m_sndSelect;
						audio.Play();
					}
				}
			}
		}
	}
	
	void SetControl(GameObject objControl){m_objControl = objControl;}
	void SetCamera(Camera cCamera){m_cCamera = cCamera;}
	
	void SetPopUp()
	{
		GameManager.instance.SetView(gameObject, true);
		SetScript(true);
	}
}
