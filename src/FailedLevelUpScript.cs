/*
 * At the start of the scene, this adds the kills from the finished round to the equipped gun's
 * saved kill total and fills a weapon popup with that gun's name, level and stats. It then waits
 * for a released touch on the OK button, sets the mission-failed flag and loads the store scene.
 */
using UnityEngine;

public class FailedLevelUpScript : MonoBehaviour 
{ 
    public GameObject m_objNoticeWeaphoneLevelUp;

	// Use this for initialization
	void Start () 
    {	
        GunData cGun = GameManager.instance.GetGunData(string.Empty);


        int iRoundKill = ZombieManagerScript.ResultGameData.iCountZombieKill;      
        
        // LoadKill runs before TotalKill is read, so iLastLevel is worked out from the stored
        // total and iCurLevel from that total plus this round's kills (for example 120 + 15 =
        // 135).
        cGun.LoadKill();
        int iTotalKill = cGun.TotalKill + iRoundKill;

        int iLastLevel  = cGun.GetLevel(cGun.TotalKill);
        int iCurLevel = cGun.GetLevel(iTotalKill);

        
        // The new total is written only after both levels have been computed from the old value;
        // SaveTotalKill then stores it.
        cGun.TotalKill = iTotalKill;
        cGun.SaveTotalKill();

        // 레벨업 팝업내용변경        
        TextMesh txtWeapone = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();    
        txtWeapone.text = cGun.strName;

        TextMesh txtLevel = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumWeaponLv").GetComponent<TextMesh>();    
        txtLevel.text = cGun.Level.ToString();

        TextMesh txtDamage = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();    
        txtDamage.text = cGun.fDamage.ToString();

        TextMesh txtRate = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumRate").GetComponent<TextMesh>();    
        txtRate.text = cGun.ShootingSpeed().ToString();              
     
        TextMesh txtCartridge = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();    
        txtCartridge.text = cGun.iBullet.ToString();       
        
        TextMesh txtDuration = m_objNoticeWeaphoneLevelUp.transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();    
        txtDuration.text = cGun.fDuration.ToString(); 
    }

    private void Update() 
    {        
        // Every active touch is checked, so a release on the OK button counts even when it is not
        // the first finger.
        for(int i = 0 ; i < iPhoneToMouse.touchCount ; ++i)
        {
            iPhoneToMouse.pos screen = iPhoneToMouse.GetTouch(i);                        
            if(screen.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(screen.position);

                if (Physics.Raycast(ray, out hit))
                {  
                    if("UI_popup_ok" == hit.collider.gameObject.name)
                    {                       
                        // The flag is set before the store scene loads, so that scene can see the
                        // visit came from a failed mission.
                        GameManager.instance.m_bMissionFailed = true;
                        Application.LoadLevel(GameSetting.S_STORE);
                    }
                }    
            }
        }	
    }
}
