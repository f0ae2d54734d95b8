/*
 * Sets up objective state in Awake for testing. It can wipe all PlayerPrefs and can force
 * GameManager's set and stage. It then marks objectives succeeded from five inspector flag arrays
 * and calls LoadObjectiveData last.
 */
using UnityEngine;
using System.Collections;

public class ResultObjectiveScript : MonoBehaviour {

	public bool		m_bEraser;
	public bool		m_bStage;

	public int		m_iSet = 1;
	public int		m_iStage = 1;

	public bool[]	m_arrSet1;
	public bool[]	m_arrSet2;
	public bool[]	m_arrSet3;
	public bool[]	m_arrSet4;
	public bool[]	m_arrSet5;

	void Start () {
	
	}

	// Use this for initialization
	void Awake () {
		if(m_bEraser)
		{
			PlayerPrefs.DeleteAll();
		}
		
		if(m_bStage)
		{
			GameManager.instance.Set	= m_iSet;
			GameManager.instance.Stage	= m_iStage;
		}
		
		SetSuccess(m_arrSet1, 0);
		SetSuccess(m_arrSet2, 1);
		SetSuccess(m_arrSet3, 2);
		SetSuccess(m_arrSet4, 3);
		SetSuccess(m_arrSet5, 4);
		
		GameManager.instance.LoadObjectiveData();
	}

	/// <summary>
	/// Each true entry at index i marks every objective in group i of set iSet as succeeded; a
	/// false entry leaves that group as it was.
	/// </summary>
	private void SetSuccess(bool[] arrSet, int iSet)
	{
		for(int i = 0; i < arrSet.Length; i++)
		{
			if(arrSet[i])
			{
				System.Collections.ArrayList arrObjetive	= GameManager.instance.GetArrayObjective(iSet, i);

				for(int j = 0; j < arrObjetive.Count; j++)
				{
					ObjectiveData objective		= arrObjetive[j] as ObjectiveData;
					objective.Success			= true;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
