/*
 * Wraps Unity's Social API for sign-in, the leaderboard and achievements. Start tries to
 * authenticate once. Each reporting method does nothing unless the local user is already
 * authenticated, while the two Show methods fall back to a new sign-in attempt. Other scripts
 * reach the component through the lazily found Instance. Money is sent as a leaderboard score, and
 * the achievement methods read PlayerPrefs to choose what to report.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Singleton-style access to the scene's leaderboard and achievement reporter; Start signs the user
/// in.
/// </summary>
public class GPGSManager : MonoBehaviour {    

    /// <summary>
    /// Filled by the Instance getter on first access. If no GPGSManager is in the scene,
    /// FindObjectOfType returns null and so does Instance.
    /// </summary>
    public static GPGSManager _instance;
    
    public static GPGSManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GPGSManager>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
    }

    void Start () {
        LogIn();
    }
	
    private void LogIn()
    {
        // Authentication finishes asynchronously and its result is only logged. Other methods
        // check localUser.authenticated when they are called.
        Social.localUser.Authenticate(success => {
            if (success)
            {
                Debug.Log("Login Success");
            }
            else
            {
                Debug.Log("Login Fail");
            }
        });
    }

    /// <summary>
    /// When the user is not signed in this calls LogIn instead, so nothing is shown on this call.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            LogIn();
        }
    }

    /// <summary>
    /// Behaves like ShowLeaderboard, but opens the achievements UI.
    /// </summary>
    public void ShowAchievement()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            LogIn();
        }
    }

    public void AddToLeaderBorad(float money)
    {
        if (Social.localUser.authenticated)
        {
            // The cast to long drops the fraction, so money of 12.75 is reported as 12.
            Social.ReportScore((long)money, "YOUR_LEADERBOARD_ID", success => {
                if (success)
                {
                    Debug.Log("Update Money Success " + money);
                }
                else
                {
                    Debug.Log("Update Money Fail");
                }
            });
        }
    }

    /// <summary>
    /// Reports only the highest tier reached in a single call. Money of 600 reports super rich
    /// driver but not the 100, 50 or 10 tiers, and anything below 10 reports the first-mission
    /// achievement.
    /// </summary>
    public void CheckMoneyAchievement()
    {
        if (Social.localUser.authenticated)
        {
            if (PlayerPrefs.GetFloat("Money") >= 5000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_GOD_OF_DRIVING", 100.0, success => {
                    Debug.Log("God of driving Achievemnt completed " + success);
                });
            }
            else if (PlayerPrefs.GetFloat("Money") >= 500f)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SUPER_RICH_DRIVER", 100.0, success => {
                    Debug.Log("Super rich driver Achievemnt completed " + success);
                });
            }
            else if (PlayerPrefs.GetFloat("Money") >= 100f)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_100", 100.0, success => {
                    Debug.Log("100 $ Achievemnt completed " + success);
                });
            }
            else if (PlayerPrefs.GetFloat("Money") >= 50f)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_50", 100.0, success => {
                    Debug.Log("50 $ Achievemnt completed " + success);
                });
            }
            else if (PlayerPrefs.GetFloat("Money") >= 10f)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_10", 100.0, success => {
                    Debug.Log("10 $ Achievemnt completed " + success);
                });
            }
            else
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIRST_MISSION", 100.0, success => {
                    Debug.Log("First Mission Achievemnt completed " + success);
                });
            }
        }
    }

    public void TutorialCompleted()
    {
        if (Social.localUser.authenticated)
        {
            // TutorialManager stores this flag as 1 before it calls here, so the check passes on
            // that path.
            if (PlayerPrefs.GetInt("Tutorial") == 1)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TUTORIAL_COMPLETED", 100.0, success => {
                    Debug.Log("Tutorial Achievemnt completed " + success);
                });
            }
        }
    }

    public void RashDriverAchievmentCompleted()
    {
        if (Social.localUser.authenticated)
        {
            // Matches only an exact count of 5, so a stored value of 6 reports nothing.
            if (PlayerPrefs.GetInt("RashDrive") == 5)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_RASH_DRIVING_COMPLETE", 100.0, success => {
                    Debug.Log("Rash driving Achievemnt completed " + success);
                });
            }
        }
    }
}
