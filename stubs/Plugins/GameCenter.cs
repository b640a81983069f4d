// Plain stand-in for the Game Center plug-in (GameCenterBinding, GameCenterManager and its data
// types): Game Center is not available, so no player authenticates and nothing loads.
using System;
using System.Collections.Generic;

public class GameCenterLeaderboard
{
	public string categoryId;
	public string title;
}

public class GameCenterAchievementMetadata
{
	public string identifier;
	public string title;
}

public static class GameCenterBinding
{
	public static bool isGameCenterAvailable()
	{
		return false;
	}
	
	public static bool isPlayerAuthenticated()
	{
		return false;
	}
	
	public static void authenticateLocalPlayer()
	{
	}
	
	public static void loadLeaderboardTitles()
	{
	}
}

public static class GameCenterManager
{
	public static event Action playerAuthenticated;
	public static event Action<string> loadCategoryTitlesFailed;
	public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;
}
