/*
 * Lazily built singleton around Game Center leaderboards and achievements. On iPhone it can
 * request achievement metadata and show the all-time leaderboard, while the login, score and
 * achievement methods do nothing and return false or 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderBoardManager
{
	private List<GameCenterLeaderboard> m_leaderboards;
	private List<GameCenterAchievementMetadata> m_achievementMetadata;
	
	private LeaderBoardManager()
	{
		
	}
	
	private static LeaderBoardManager s_Instance = null;
	public static LeaderBoardManager instance {
		get {
			if (s_Instance == null) 
			{
				s_Instance = new LeaderBoardManager();
			}
			
			return s_Instance;
		}
	}
	
	
	
	public void Init()
	{
	}
	
	public bool IsUserLogIn()
	{
		return false;
	}
	
	public void AchievementCreate()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameCenterBinding.retrieveAchievementMetadata();
		
			// Each call adds these handlers again; they store the loaded lists in the fields
			// above.
			GameCenterManager.categoriesLoaded += ( leaderboards ) =>
	        {
				m_leaderboards = leaderboards;
			};
		
			GameCenterManager.achievementMetadataLoaded += ( achievementMetadata ) =>
	        {
				m_achievementMetadata = achievementMetadata;
			};
		}
	}
	
	public void ShowAchievements()
	{
	}
	
	public void ShowLeaderBoard()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameCenterBinding.showLeaderboardWithTimeScope( GameCenterLeaderboardTimeScope.AllTime );
		}		
	}
	
	
	public void ReportScore(string strId, int iValue)
	{
	}
	
	public int GetHighScore(string strId)
	{
		int iValue = 0;
		
		return iValue;
	}
	
	public void ReportAchievement(string strId, int iData)
	{
	}
}
