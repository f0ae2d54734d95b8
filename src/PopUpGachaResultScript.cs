/*
 * Shows the prize from one gacha draw and hands control back when it is dismissed. The drawing
 * popup sends SetControl and then SetItem with the drawn index, 0 to 7. SetItem picks the icon
 * texture, the reveal animation and the label. A tap on Gacha_button3 destroys this popup and
 * sends SetScript(true) to the controller.
 */
using UnityEngine;

public class PopUpGachaResultScript : MonoBehaviour 
{
	GameObject m_objControl;
	int m_iItem;
	 
	void Start () 
	{
		GameSetting.instance.DestoryAd();
	}
	
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	/// <summary>
	/// Even indices share one texture and odd indices the other, the same even/odd split that
	/// Gamble uses for rewards.
	/// </summary>
	Texture2D GetItemTexture(int iItem)
	{
		Texture2D texture;
		
		if(iItem == 0 || iItem == 2 || iItem == 4 || iItem == 6)
		{
			texture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_02");
		}
		else
		{
			texture = (Texture2D)Resources.Load("Textures/Supply/UI_supplies_01");
		}
		
		return texture;
	}
	
	/// <summary>
	/// Even indices get the store_itemname6_1 label and odd ones get store_itemname7_1, with
	/// amounts x5, x10, x30 and x100 rising in pairs; e.g. 5 gives store_itemname7_1 x30. Any other
	/// index returns an empty string.
	/// </summary>
	string GetItemString(int iItem)
	{
		string strString = string.Empty;
		
		switch(iItem)
		{
		case 0: strString = Language.Get("store_itemname6_1") + " x5"; break;
		case 2: strString = Language.Get("store_itemname6_1") + " x10"; break;
		case 4: strString = Language.Get("store_itemname6_1") + " x30"; break;
		case 6: strString = Language.Get("store_itemname6_1") + " x100"; break;
		case 1: strString = Language.Get("store_itemname7_1") + " x5"; break;
		case 3: strString = Language.Get("store_itemname7_1") + " x10"; break;
		case 5: strString = Language.Get("store_itemname7_1") + " x30"; break;
		case 7: strString = Language.Get("store_itemname7_1") + " x100"; break;
		}
		
		return strString;
	}
	
	void SetItem(int iItem)
	{
		m_iItem = iItem;
		transform.FindChild("UI_ItemPosition").transform.FindChild("UI_Item3").renderer.material.mainTexture = GetItemTexture(iItem);
		
		// Only the two largest prizes, indices 6 and 7, play the x100 animation.
		if(iItem == 6 || iItem == 7)
		{
			animation.Play("Gachapon_result_x100");
		}
		else
		{
			animation.Play("Gachapon_result");
		}
		
		ExText text = transform.FindChild("UI_ItemPosition").transform.FindChild("Text_Benefit").GetComponent<ExText>();
		text.SetText( GetItemString(iItem) );
	}
	
	/// <summary>
	/// Called by the Gachapon_result_x100 animation when it ends.
	/// </summary>
	void LoopAnimation()
	{
		animation.Play("Gachapon_result_x100_loop");
	}

	void Update () 
	{
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if(touch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				
				if (Physics.Raycast (ray, out hit)) 
				{
					if("Gacha_button3" == hit.collider.gameObject.name)
					{
						Destroy(gameObject);
						
						// Re-enables the gacha popup, which clears its input lock and resets its
						// animation.
						m_objControl.SendMessage("SetScript", true);
					}
				}
			}
		}
	}
}
