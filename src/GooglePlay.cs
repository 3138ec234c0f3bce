/*
 * Static helpers for signing in through Unity's Social API and for posting to or opening two
 * leaderboards, one for the highest level and one for a count. A score is posted only when the
 * local user is already authenticated; otherwise nothing is sent. Opening a board casts
 * Social.Active to PlayGamesPlatform, so that platform must be the active one. OnMouseDown lets a
 * clickable scene object act as a leaderboard button, chosen by its name.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
public class GooglePlay : MonoBehaviour {
    /// <summary>
    /// Leaderboard ID strings passed to ReportScore and ShowLeaderboardUI.
    /// </summary>
    public static string leaderboard = "LEADERBOARD_ID_PLACEHOLDER";
    public static string leaderboardCount = "LEADERBOARD_COUNT_ID_PLACEHOLDER";
	
	public static void LoginGooglePlay(){
		// Does nothing when already signed in; the sign-in result is only logged.
		if (!Social.localUser.authenticated) {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("You've successfully logged in");
                    }
                    else
                    {
                        Debug.Log("Login failed for some reason");
                    }
                });
            }
	}
	
	public static void PostScore(int score)
    {
        // The report runs asynchronously, and its callback only logs the outcome.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboard, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("POST OK 1111");
                }
                else
                {
                    Debug.Log("POST FAIL");
                }
            });
        }
    }
    public static void PostCount(int cout)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(cout, leaderboardCount, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("POST OK 1111");
                }
                else
                {
                    Debug.Log("POST FAIL");
                }
            });
        }
    }
    /// <summary>
    /// When not signed in, this only signs in; the board opens on a later call.
    /// </summary>
    public static void ShowLeaderboardCount()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardCount);
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("You've successfully logged in");
                }
                else
                {
                    Debug.Log("Login failed for some reason");
                }
            });
        }
    }
    /// <summary>
    /// Unity calls this on a click over the object's collider.
    /// </summary>
    void OnMouseDown()
    {
        if (this.gameObject.name == "Leaderboard")
        {
            if (Social.localUser.authenticated)
            {
                // Posts the stored highest level before opening, so the board includes the latest
                // score.
                PostScore(PlayGame._HightLevel.Get());
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
            }
            else
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        // After a successful sign-in, the same post and open happen inside the
                        // callback.
                        PostScore(PlayGame._HightLevel.Get());
                        Debug.Log("You've successfully logged in");
                        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
                    }
                    else
                    {
                        Debug.Log("Login failed for some reason");
                    }
                });
            }
        }
        if (this.gameObject.name == "Leaderboard1")
        {
            if (Social.localUser.authenticated)
            {
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardCount);
            }
            else
            {
                // Here a successful sign-in does not open the board; a second click does.
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("You've successfully logged in");
                    }
                    else
                    {
                        Debug.Log("Login failed for some reason");
                    }
                });
            }
        }        
    }
}
