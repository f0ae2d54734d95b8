// Stand-in for the Game Center time scopes.
public enum GameCenterLeaderboardTimeScope { AllTime }
