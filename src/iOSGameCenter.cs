/*
 * Despite its name, this signs in to Google Play Games through Unity's Social API. Its static
 * methods all act on the instance set in Awake. DisplayLeaderboard shows the leaderboard if signed
 * in. Otherwise it sets needToSeeTable and starts sign-in. When sign-in succeeds, the callback
 * posts the saved "charnumber" score if it is above 0 and then shows the leaderboard. PostScore
 * does nothing while signed out.
 */
using UnityEngine;

public class iOSGameCenter : MonoBehaviour {
	
	private bool isLogin = false;
	/// <summary>
	/// Remembers that a leaderboard was requested before sign-in finished, so the sign-in callback
	/// can show it once.
	/// </summary>
	private bool needToSeeTable = false;

    public static  iOSGameCenter instance = null;
    void Awake()
    {
        instance = this;
    }

	private void LoginGameCentar() 
	{
			 
		       GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
				// Activate the Google Play Games platform
				GooglePlayGames.PlayGamesPlatform.Activate();
				
		        
		        // Authenticate completes later through this callback, so isLogin is still false
		        // until it runs.
		        Social.localUser.Authenticate((bool success) => {
		            if(success) {
						
						 Debug.Log(">> Logovan ");
		                 isLogin = true;
		                 if (needToSeeTable)
                   	     {
                   	     	needToSeeTable = false;
                   	     	if (PlayerPrefs.GetInt("charnumber",0) > 0)
		                   	{
		                   		PostScore(PlayerPrefs.GetInt("charnumber",0));
		                   	}
                   	    	DisplayLeaderboard();
                   	   	}
		            }
					else
					{
						isLogin = false;
						Debug.Log(">> Nisam Logovan ");
					}

		            
		        });
	}

	public static void LogOutGameCentar()
    {
        // The cast below assumes Activate has already made Google Play Games the active Social
        // platform.
        instance.isLogin = false;
        ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
    }
	
	static public void PostAchievement(string achPlatfromId, int progress)
	{
	}
	
	static public void UnachieveAll()
	{
	}
	
	static public void DisplayAchievements()
	{
		
	}
	
	static public void DisplayLeaderboard()
	{
		// If no instance has run Awake, instance is null and this line throws.
		if (instance.isLogin)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
		    instance.needToSeeTable = true;
                    	     	
			instance.LoginGameCentar();
		}
	}
	
	
	static public void PostScore(int score)
	{
		if (instance.isLogin)
		{
			Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) => {
				if (success)
				{
					Debug.Log("Score is reported!");
				}
				else
				{
					Debug.Log("Score is NOT reported!");
				}
				
			});
		}
	}
	
	
	
	
	
	
}
