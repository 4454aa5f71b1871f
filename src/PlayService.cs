/*
 * Connects the player to Google Play Games and wraps its achievement, leaderboard and score calls.
 * Start activates the platform and signs in only when DataStorage says auto-login is on. Each
 * sign-in result is written back through setAutoGPGSLogin, which is the flag Start reads next
 * time. The show methods play a button sound and open the requested UI when signed in; otherwise
 * they start a sign-in instead. Scores sent while signed out are dropped.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayService : MonoBehaviour
{
    private bool connectedGoogle;

    // Use this for initialization
    void Start()
    {
        // Activate has to run before Instance is used, and it makes Play Games the active Social
        // platform that Social.ReportScore in submitScore reports to.
        GooglePlayGames.PlayGamesPlatform.Activate();
        if (DataStorage.data.hasAutoGPGSLogin()){
            connectToGoogleService();
        }

    }

    public void connectToGoogleService()
    {
        Debug.Log("try to login");
        GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) => {
            connectedGoogle = success;
            Debug.Log("loginstate " + connectedGoogle);
            // Both success and failure are stored, so the next Start follows the outcome of the
            // latest attempt, manual or automatic.
            DataStorage.data.setAutoGPGSLogin(connectedGoogle);
        });
    }

    public void showAchievements()
    {
		AudioManager.instance.PlaySound("ButtonPress");
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
           GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            // After a sign-in started here, the achievements UI is not opened; the player has to
            // press the button again.
            connectToGoogleService();
        }
    }


    public void showLeaderBoards()
    {
        AudioManager.instance.PlaySound("ButtonPress");
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            connectToGoogleService();
        }
    }



    public void enterScore(int score) {
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            submitScore(score, "YOUR_LEADERBOARD_ID");
        }
        else
        {
            return;
        }
    }

    private void submitScore(int score, string boardID ) {

       // Social.ReportScore reports through whichever platform Activate made active.
       Social.ReportScore(score, boardID, (bool success) =>
        {
        });

    }
}
