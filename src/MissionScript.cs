using UnityEngine;

public class MissionScript : MonoBehaviour 
{	
    private int m_iStage;

	// Use this for initialization
	void Start () 
    {	
	}
	
    /// <summary>
    /// This is called through SendMessage by the mission screen with the slot's 1-based stage
    /// number.
    /// </summary>
    void SetStage(int iStage)
    {
        m_iStage = iStage;
    }

    public void Pressed()
    {        
        // Stage is the stage to play. LastStage also decides which page the mission screen opens
        // on next time.
        GameManager.instance.Stage = m_iStage;
        GameManager.instance.LastStage = m_iStage;
    }

    public int GetStage()
    {
        return m_iStage;
    }

	// Update is called once per frame
	void Update () 
    {	
	}
}
