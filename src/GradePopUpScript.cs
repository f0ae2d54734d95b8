/*
 * Shows a rank-up popup. Start looks up the OK, Facebook and Twitter buttons and hides the popup.
 * SetScript(true) shows it again: it plays the badge animation and sound, loads the icon and text
 * for the user's current level, and refreshes both social buttons. While the popup is shown,
 * Update closes it on Escape or the OK button and sends posts when a social button is tapped. A
 * completed post reaches SuccccesFacebook or SuccesTwitter through any of four events. Those
 * methods grant a daily bonus once and record the feed. Quit sends SetPopUp back to the object
 * passed through SetControl.
 */
using UnityEngine;

public class GradePopUpScript : MonoBehaviour {
    /// <summary>
    /// Level id that marks the rank at which LevelHellGate is raised; compared with Level.iId in
    /// SetTitleLevel.
    /// </summary>
    private const int HELLGATE_MINLEVEL = 8;
    private GameObject m_objControl;
    /// <summary>
    /// Static, so it outlives this popup; this class only ever sets it to true.
    /// </summary>
    public static bool LevelHellGate = false;
    public AudioClip m_sndLevelUp;
    public AudioClip m_sndSelect;
    public AudioClip m_sndSns;
    private GameObject m_objFaceBook;
    private GameObject m_objTwitter;
    public GameObject m_objFeedBonus;  
    private GameObject m_objBtnOk;
    
	// Use this for initialization
	void Start () 
    {  
        m_objBtnOk          = transform.FindChild("UI_popup_ok").gameObject;

        m_objFaceBook       = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
        m_objTwitter        = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;
        SetScript(false);
    }
    /// <summary>
    /// SetScript changes enabled, and that runs OnEnable and OnDisable. The popup therefore listens
    /// for social completion events only while it is shown.
    /// </summary>
    void OnEnable()
    {        
        SocialNetworkingManager.facebookDialogCompleted  += CompleteFaceBookFeed;
        SocialNetworkingManager.twitterPost              += CompleteTwitterFeed;

        FacebookManager.dialogCompletedEvent             += RequestSucceededFacebook;
        TwitterAndroidManager.requestSucceededEvent      += RequestSucceededTwitter;
    }

    void OnDisable()
    {
        SocialNetworkingManager.facebookDialogCompleted  -= CompleteFaceBookFeed;
        SocialNetworkingManager.twitterPost              -= CompleteTwitterFeed;

        FacebookManager.dialogCompletedEvent             -= RequestSucceededFacebook;
        TwitterAndroidManager.requestSucceededEvent      -= RequestSucceededTwitter;
    }
    void CompleteFaceBookFeed()
    {
        SuccccesFacebook();
    }

    void CompleteTwitterFeed()
    {
        SuccesTwitter();
    }

    void RequestSucceededFacebook()
    {        
        SuccccesFacebook();
    }

    void RequestSucceededTwitter(object response)
    {
        SuccesTwitter();
    }

    /// <summary>
    /// If today's Facebook bonus has not been given yet, a bonus effect is spawned and destroyed
    /// after 2 seconds; otherwise only the sound plays. Either way the feed is recorded and the
    /// button is refreshed.
    /// </summary>
    void SuccccesFacebook()    
    {
        if (false == GameManager.instance.HasFacebookDayBonus )
        {
            GameObject objFeedbonus = (GameObject)GameObject.Instantiate(m_objFeedBonus);
            GameManager.instance.SetFeedBonus(objFeedbonus, GameManager.instance.GetFaceBookBonus());
            Destroy(objFeedbonus, 2.0f);
        }
        else
        {
            audio.clip = m_sndSns;
            audio.Play();
        }

        GameManager.instance.CompleteFaceBookFeed();
        GameManager.instance.SetFaceBook(m_objFaceBook);
    }
    
    void SuccesTwitter()
    {
        
        if (false == GameManager.instance.HasTwitterDayBonus )
        {
            GameObject objFeedbonus = (GameObject)GameObject.Instantiate(m_objFeedBonus);
            GameManager.instance.SetFeedBonus(objFeedbonus, GameManager.instance.GetTwitterBonus());
            Destroy(objFeedbonus, 2.0f);
        }
        else
        {
            audio.clip = m_sndSns;
            audio.Play();
        }

        GameManager.instance.CompleteTwitterFeed();
        GameManager.instance.SetTwitter(m_objTwitter, true);
    }

    /// <summary>
    /// Stores the object that Quit will notify; this has to be called before Quit runs, or
    /// SendMessage is called on null.
    /// </summary>
    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;              
    }
    
    /// <summary>
    /// Hides or shows the popup and turns Update on or off. Only the show path moves it to z = 10,
    /// restarts the animation and sound, and rebuilds the level text and social buttons.
    /// </summary>
    void SetScript(bool bOn)
    {
        enabled = bOn;
        GameManager.instance.SetView(gameObject, bOn);
           
        if (bOn == true)
        {
            transform.localPosition = new Vector3(0.0f,0.0f,10.0f);
            animation.Stop();
            animation.Play();  //레벨뱃지 오픈시 호출
            audio.clip = m_sndLevelUp;
            audio.Play();           
            SetTitleLevel(); //레벨업

            //소셜네트워크
            GameManager.instance.SetFaceBook(m_objFaceBook);
            GameManager.instance.SetTwitter(m_objTwitter, false);           
        }
    }

    void SetTitleLevel()
    {        
        Level lv        = GameManager.instance.GetLevel(GameManager.instance.UserExp);        
        
        // Raised only when the id equals HELLGATE_MINLEVEL exactly, so a rank that skips past 8
        // does not raise it here.
        if ( lv.iId == HELLGATE_MINLEVEL )
        {
            LevelHellGate = true;
        }

        GameObject objLevelIcon = transform.FindChild("UI_icon").gameObject;

        // The icon path uses the level id, e.g. id 3 loads "Textures/Level/Level_3".
        string strTexuture = "Textures/Level/Level_" + lv.iId.ToString();
        Texture2D Tex =(Texture2D)Resources.Load(strTexuture);

        objLevelIcon.renderer.material.mainTexture = Tex;
        

        ExText txtLevel = transform.FindChild("Text_Lv").GetComponent<ExText>();
        ExText txtLevelBenefit = transform.FindChild("Text_LvBenefit").GetComponent<ExText>();

        txtLevel.SetText(Language.Get(lv.strLevel));
      
        string strBenefit = string.Empty;
        // Each bonus is added only when it is positive, and " / " goes between them only when both
        // are present. For example fPlusExp 5 and fPlusHealth 10 give "<stat_exp> +5% /
        // <sim_playershp> +10%", while health alone gives no separator.
        if (0.0f < lv.fPlusExp)
            strBenefit = strBenefit + Language.Get("stat_exp") + " +" + lv.fPlusExp.ToString() + "%";

       if (0.0f < lv.fPlusHealth)
       {
            if (string.Empty != strBenefit)
            {
                strBenefit += " / ";
            }
 
            strBenefit = strBenefit + Language.Get("sim_playershp") + " +" + lv.fPlusHealth.ToString() + "%";    
       }       
       
        txtLevelBenefit.SetText(strBenefit);    
    }

    /// <summary>
    /// Notifies the controlling object before hiding itself. The disable in SetScript(false) also
    /// removes the social event handlers.
    /// </summary>
    void Quit()
    {
        audio.clip = m_sndSelect;
        audio.Play();
        m_objControl.SendMessage("SetPopUp");  // 팝업종료알림
        SetScript(false);
    }

    void LateUpdate()
    {
    }

    void Update () 
    {       
        if(Input.GetKeyDown(KeyCode.Escape)) 
        {      
            Quit();
            return;            
        }

        // Only the first touch is read, and only when it is released.
        if (0 < iPhoneToMouse.touchCount)    
        {
            iPhoneToMouse.pos screen = iPhoneToMouse.GetTouch(0);            
            if ( screen.phase == TouchPhase.Ended )
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(screen.position);

                if (Physics.Raycast(ray, out hit))
                {                    
                    if("UI_popup_ok" == hit.collider.gameObject.name)
                    {
                        Quit();
                    }
                    if("Facebook" == hit.collider.gameObject.name)
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();

                        Level lv = GameManager.instance.GetLevel(GameManager.instance.UserExp);
                        string strTitle = "New Rank Achieved" + GameSetting.instance.FACEBOOK_MENT;
                        string strMessage = "I've Achieved " + lv.strLevel + " Rank.";
                        string strNotice = "New Rank Bonus Applied.";
                        GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_GRADE, strTitle, strMessage, strNotice);

                        // In test mode the completion handler is called at once, so the bonus path
                        // runs without a real post.
                        if (GameManager.instance.Test() == true)
                        {
                            CompleteFaceBookFeed();
                        }
                    }  
                    if("Twitter" == hit.collider.gameObject.name)
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();

                        Level lv = GameManager.instance.GetLevel(GameManager.instance.UserExp);
                        string strMessage = "I've Achieved " + lv.strLevel + " Rank.";
                        GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_GRADE, strMessage);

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
