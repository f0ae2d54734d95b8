/*
 * Builds a scrollable list of achievement rows and lets the player drag it or close it. Start
 * finds the AllElement container, and SetTitle fills it with one text row and one icon for each
 * level of every achievement type, stacked 60 units apart. SetTitle then shows the cleared count
 * over the total. Update calls Quit on Escape or on a tap on UI_popup_quit; Quit tells the object
 * passed to SetControl to run SetPopUp and then destroys the popup. A drag sets a scroll speed
 * that keeps moving the container after release and fades out.
 */
using UnityEngine;

public class PopUpAchievementScript : MonoBehaviour
{
    const float MAX_HEIGHT = -60.0f;

	GameObject m_objControl;
	
	public AudioClip m_sndSelect;
	
	public	GameObject	prfTxtObjective;
	public	GameObject	prfIconGameCenter;
	
	GameObject m_objAllElement;
	Vector2 m_vTouch;
	/// <summary>
	/// Not read; row scale is copied from the prefab instead.
	/// </summary>
	Vector3 m_vTxtScale = new Vector3(38.0f, 38.5f, 1.0f);
	
	void Start()
	{
		// SetTitle and Update both parent rows to this container or move it, so it must be found
		// first.
		m_objAllElement = transform.FindChild("AllElement").gameObject;
		SetTitle();
	}
	
	/// <summary>
	/// Sent by the opener through SendMessage. Quit calls SendMessage on this field, so it must be
	/// set before the popup is closed.
	/// </summary>
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	void SetTitle()
	{
		int iCount = 0;
		int iClear = 0;
		// The order must match ACHIEVEMENT_TYPE, because the loop index is cast to that enum to
		// fetch each type's levels.
		string[] strTitle = {Language.Get("achieve_totalkill"), 
							Language.Get("achieve_headshotkill"), 
							Language.Get("achieve_headshotcombo"),
							Language.Get("achieve_hellkill"),
							Language.Get("achieve_srank"), 
							Language.Get("achieve_guncollect"), 
							Language.Get("achieve_gunmaster")};
		
		for(int iType = 0; iType < strTitle.Length; iType++)
		{
			SCOUNT[] arrCount = GameManager.instance.GetAchieveData((ACHIEVEMENT_TYPE)iType);
			
			for(int iLevel = 0; iLevel < arrCount.Length; iLevel++)
			{
				var data = arrCount[iLevel];
				
				GameObject objText = (GameObject)Instantiate(prfTxtObjective);
				GameObject objIconGC = (GameObject)Instantiate(prfIconGameCenter);
				
				objText.transform.parent = m_objAllElement.transform;
				objIconGC.transform.parent = m_objAllElement.transform;
				
				Vector3 pos = prfTxtObjective.transform.localPosition;
				// iCount runs across the rows of all types, so the fourth row overall (iCount 3)
				// sits 180 units below the prefab's position.
				pos.y += iCount * MAX_HEIGHT;
				objText.transform.localPosition	= pos;
				
				objText.transform.localScale = prfTxtObjective.transform.localScale;
				
				// Cleared rows get a cyan icon and teal text. The others get a faint grey icon and
				// dark grey text.
				if(data.IsClear())
				{
					iClear++;
					objIconGC.GetComponent<Sprite>().SetColor(new Color(33.0f/255.0f, 239.0f/255.0f, 237.0f/255.0f, 1.0f));
					objText.GetComponent<ExText>()._defaultColor = new Color(16.0f/255.0f, 119.0f/255.0f, 118.0f/255.0f, 128.0f/255.0f);
				}
				else
				{
					objIconGC.GetComponent<Sprite>().SetColor(new Color(220.0f/255.0f, 220.0f/255.0f, 220.0f/255.0f, 90.0f/255.0f));
					objText.GetComponent<ExText>()._defaultColor = new Color(55.0f/255.0f, 55.0f/255.0f, 55.0f/255.0f, 128.0f/255.0f);
				}
				
				objIconGC.GetComponent<Sprite>().SetLeftPixel();
				objText.GetComponent<ExText>().SetText(data.iCount.ToString()+" "+strTitle[iType]);
				
				pos = prfIconGameCenter.transform.localPosition;
				pos.y += iCount * MAX_HEIGHT;
				objIconGC.transform.localPosition = pos;
				objIconGC.transform.localScale = prfIconGameCenter.transform.localScale;

				iCount++;
			}
		}

		// Shows cleared rows over all rows, e.g. "5 / 21" when five of 21 rows are cleared.
		transform.FindChild("Text_NumAchievements").GetComponent<ExText>().SetText(iClear.ToString()+" / "+iCount.ToString());
	}
	
	void Quit()
	{
		// The sound plays apart from this object, which is destroyed at the end of the frame.
		AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
		
		m_objControl.SendMessage("SetPopUp");
		Destroy(gameObject);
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
					
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
					
				if (Physics.Raycast (ray, out hit)) 
				{
					if("UI_popup_quit" == hit.collider.gameObject.name)
					{
						Quit();
					}
				}
			}
			
			if(touch.phase == TouchPhase.Moved)
			{
				// Only the latest Moved delta is kept, and it goes on scrolling the list on later
				// frames until it is replaced or decays.
				m_vTouch = touch.deltaPosition;
			}
		}
		else
		{
			// With no touch, the speed shrinks toward zero by 40 units per second and keeps its
			// sign, so a release at y = 10 comes to rest after 0.25 s.
			float fTouch = Mathf.Abs(m_vTouch.y);
			fTouch -= Time.deltaTime*40.0f;
			
			if(0.0f > fTouch)
			{
				fTouch = 0.0f;
			}
			
			if(0.0f < m_vTouch.y)
			{
				m_vTouch.y = fTouch;
			}
			else
			{
				m_vTouch.y = (-fTouch);
			}
		}
		
		Vector3 vPos = m_objAllElement.transform.localPosition;
		// Each frame moves the list three units per unit of speed, clamped to the range 0 to
		// 2612.22.
		vPos.y += m_vTouch.y*3.0f;
		if(0.0f > vPos.y){vPos.y = 0.0f;}
		else if(2612.22f < vPos.y){ vPos.y = 2612.22f;}
		m_objAllElement.transform.localPosition = vPos;
	}
}
