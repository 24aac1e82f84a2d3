using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using Facebook.Unity;

/// <summary>
/// Social controller - this is the manager/start point for using our asset
/// </summary>
public class SocialController : MonoBehaviour
{
    /// <summary>
    /// The instance - for singleton property calls
    /// </summary>
    public static SocialController instance = null;

    /// <summary>
    /// The FB ui prefab path - this is the popup-like GUI which show user statuses to the players within play
    /// </summary>
    public string popUpPrefabPath = "Prefabs/GUIpopup";

    /// <summary>
    /// The FB friends request load limitation - point to the max number of friends loaded from facebook
    /// </summary>
    public int totalNumberOfFriendsAllowed = 100;

    /// <summary>
    /// The score query max friend number - max number for who will be used for highscore query at FB, note that this is the max the initial query (of total number of friends) and the 
    /// actual query loads ONLY the total number of friends at FB is lower than this parameter. In addition, max here is 10 as SokialController will automatically use the parameter its 
    /// own gets and use the higher one. For leaderboards in-game, Leaderboards script uses its own amount definition for loading data to the leaderboards.  
    /// </summary>
    public int scoreQueryMaxFriendNumber = 10;

    /// <summary>
    /// The will use events - Facebook analytics if true, for this overhead too cons too much
    /// </summary>
    public bool willUseEvents = false;

    /// <summary>
    /// The type of leaderboard - See LeaderboardType enumeration for what it offers for you.
    /// Here the loginShareOnly means that no leaderboard apperars at the GUI and player only logins/share using it, other leaderboards are load the player information and some has realtime character.
    /// fullPlayerDetailsLoginShareNoScore just means no real score is needed from the player, in this case you can set the score=0 or anything you want always. In other cases, the score submitting wont be executed,
    /// and the last case nonRealtimeLeaderboard has the full functionalities but it GUI wont be refreshed after each FB query iteration (Gets and posts); the last one based on realtimeLeaderboard which
    /// is a version asynchronously querys the leaderboard
    /// </summary>
    public LeaderboardType leaderboardPermission = LeaderboardType.loginShareOnly;

    /// <summary>
    /// The cycle length for the querys OWN HIGHSCORE (no one other but only you are AFFACTED BY THIS) when using realtimeLeaderboard mode, increase to decrease load to the player's FB communication, decrease for more frequent querys.
    /// </summary>
    public int realtimeHighscorePostCycle = 10;

    /// <summary>
    /// The score mode - matchBased means increments are calculated based on in-game score received by the script, this method is compatible with most of the games/apps. absolute method is a constant increment (decrement) system
    /// </summary>
    public GameMode scoreMode = GameMode.absolute;

    /// <summary>
    /// The fb P i cx, FBPICy - dimensions for profile pic we are using.
    /// </summary>
    public int thisPlayerProfilePICx = 120, thisPlayerProfilePICy = 120;

    /// <summary>
    /// The game link - Url to direct the users when your game is published. If default value is used, an itunes alike link will be generated. 
    /// BUT it wont be valid if you dont upload a FB page containing your own app link.
    /// 
    /// In other words, if you want your textures back rather than the black they will become. To do that just post about something in your game, once. That is something like the game referral link.
    /// </summary>
    public string gameLink = String.Empty;

    /// <summary>
    /// The picture link - Based use is pass an array of image links presented from server as a FB brag to share function.
    /// </summary>
    public string pictureLink = String.Empty;

    /// <summary>
    /// The scene name you didnt access the script but use it somewhere is valid for. 
    /// PLUGIN AUTOMATICALLY DETECTS THIS, BUT MANUEL FIXING ALL THE TIME CAN BE BETTER IF YOU STRUGGLE FOR FB REQUEST PROBLEMS...
    /// IF OWN PLAYER PROPERTIES AND NOT LGOGGED DATA CANNOT BE ACHIEVED, PASTE THE IN GAME NAME INSTEAD OF THE VALUE IN WHICH YOU CAN USE THE LOGIN AND OWN PLAYER PROPERTY RETRIEVEL 
    /// FUNCTIONS (Leaderboards - MainMenuCommands.cs) drops these`1: 
    /// FBGraph.GetFBDataFromPlayerEntryPoint() and FBLogin.FBData().
    /// </summary>
    public string FBdataRequestScene = String.Empty;

    /// <summary>
    /// Singleton, start for selfLoader, time to load the FB playerProperties...
    /// </summary>
    void Awake()
    {
        // A copy made when its scene loads again leaves the kept one in place. The stored best
        // score is loaded into the static field here, before any scoring call, so RaiseScore and
        // EndGame compare against the saved value and not against 0.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        if (!PlayerPrefs.HasKey("HighScoreFB"))
        {
            PlayerPrefs.SetInt("HighScoreFB", 0);
            SocialPropertyManager.FBuserHighscore = 0;
        }
        else
        {
            SocialPropertyManager.FBuserHighscore = PlayerPrefs.GetInt("HighScoreFB", 0);
        }
        // The object survives scene loads, so Init runs only while the SDK is not yet initialized.
        // InitCallback then takes over an already restored login.
        if (!FB.IsInitialized) FB.Init(InitCallback);

        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // This covers a session that was already logged in before this object started. A fresh
        // login loads the data through OnLoginComplete instead.
        if (FB.IsInitialized && FB.IsLoggedIn && instance.leaderboardPermission != LeaderboardType.loginShareOnly) FBGraph.GetFBDataFromPlayerEntryPoint();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 'main functions' that are exported for basic usage
    #region LoginFB-ShareFB-InviteFriends
    /// <summary>
    /// Login function - main login/logout toggle to trigger FB UI which asks the authority for leaderboard and other functions. login could be toggle (supports logout) when prompted more than once.
    /// </summary>
    /// <param name="callback"> callback function which are created by user. two parameters are taken, first one is for boolean flag for indicating success (true) or failure (false). Second one is for 
    /// explaining. If failed, it could be; LOGIN_FAILED (couldnt log-in), LOGIN_SUCCESS (successfully)...
    /// for further information look at the usage example given at Leaderboards.cs file  at sample scene. copy-paste and replace the inner function with whatever you want to process as callback...
    /// </param>
    private Action<bool, string> loginCallbackSaved = null;
    public void LoginFB(Action<bool, string> callback)
    {
        // The callback is kept in a field because OnLoginComplete takes no parameters. The same
        // saved callback also fires when InitCallback finds an existing login.
        loginCallbackSaved = callback;
        FBLogin.PromptForLogin(OnLoginComplete);
        return;
    }

    /// <summary>
    /// Share FB function - Post function for your created (in the call) bundle which is contains: message -description-, caption (game name lmao), description(game name of course), picture and a game link.
    /// You may bundle them differently, this example shows a call that creates basic text shared on the user's wall, you may use this one as a reference for your more complex sharereferrals. As for an example, you may
    /// share an image at the gallery and give the realtime website link (with a referral) to the game. 
    /// </summary>
    /// <param name="callback"> callback function which are created by user. two parameters are taken, first one is for boolean flag for indicating success (true) or failure (false). Second one is for 
    /// explaining. 
    /// for further information look at the usage example given at Leaderboards.cs file  at sample scene. copy-paste and replace the inner function with whatever you want to process as callback...
    /// </param>
    private Action<bool, string> shareCallbackSaved = null;
    public void ShareFB(Action<bool, string> callback)
    {
        // When not logged in or not initialized, the callback is called at once with false and
        // "NOT_LOGGED_IN", and no share is attempted.
        shareCallbackSaved = callback;
        if (FB.IsLoggedIn && FB.IsInitialized)
        {
            FBShare.ShareBrag(shareCallbackSaved);
        }
        else
        {
            if (shareCallbackSaved != null) shareCallbackSaved(false, "NOT_LOGGED_IN");
        }
    }

    /// <summary>
    /// Invite FB function - Fb request function, basic invite explaining is that you will select friends and request them to sign into the game (but for now...). This way, more and more players will join into the game via you.
    /// Creates a FB UI on any device (supports both mobile and desktop devices, even browsers)...
    /// </summary>
    /// <param name="callback">Callback.</param>
    private Action<bool, string> inviteCallbackSaved = null;
    public void InviteFriends(Action<bool, string> callback)
    {
        // This uses the same rule as ShareFB: without a login, the callback gets false and
        // "NOT_LOGGED_IN" right away.
        inviteCallbackSaved = callback;

        if (FB.IsLoggedIn && FB.IsInitialized)
        {
            FBRequest.RequestChallenge2(inviteCallbackSaved);
        }
        else
        {
            if (inviteCallbackSaved != null) inviteCallbackSaved(false, "NOT_LOGGED_IN");
        }
    }
    #endregion
    #endregion

    #region Initializers (runtime)
    /// <summary>
    /// Raises the login complete event. callback can be managed in this way actually for being able to login more than once. nevertheless, I dont know why somehow, you cannot login more than once via this method actually.
    /// Its because of the facebook sdk class definition which does not allow this case, wait for modifications in the future... This function is a important point (first public in fact), callback should be managed here! 
    /// </summary>
    private void OnLoginComplete()
    {
        // This runs after the login prompt and also from InitCallback. With no login, a popup is
        // shown and the saved callback gets false and "LOGIN_FAILED".
        if (!FB.IsLoggedIn) // if not logged in after prompt - it means a problem occurred while connecting FB`
        {
            PopupScript.SetPopup("Login failed...", SocialController.instance.popUpPrefabPath, 2, null);
            if (loginCallbackSaved != null) loginCallbackSaved(false, "LOGIN_FAILED");
            return;
        }
        else //valid login
        {
            if (FB.IsInitialized && FB.IsLoggedIn)
            {
                // Player and friend data are fetched before the success callback, in every mode
                // except loginShareOnly.
                if (instance.leaderboardPermission != LeaderboardType.loginShareOnly)   FBGraph.GetFBDataFromPlayerEntryPoint();
                if (loginCallbackSaved != null) loginCallbackSaved(true, "LOGIN_SUCCESS");
            }
        }
    }

    /// <summary>
    /// Raises the level was loaded event and catch the scene you wanted to make a FB data request before it is ready (loaded).
    /// </summary>
    /// <param name="level">Level.</param>
    void OnLevelWasLoaded(int level)
    {
        if (instance.leaderboardPermission == LeaderboardType.loginShareOnly) return;

        // Data is refetched only when the active scene's name equals FBdataRequestScene and a
        // login exists.
        if (SceneManager.GetActiveScene().name == FBdataRequestScene && FB.IsInitialized && FB.IsLoggedIn)
        {
            
            FBGraph.GetFBDataFromPlayerEntryPoint();
        }
    }

    /// <summary>
    /// Raises the application pause event. Does nothing in the editor; on resume it logs the launch event when initialized, otherwise initializes FB again.
    /// </summary>
    /// 
    /// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
    void OnApplicationPause(bool pauseStatus)
    {
        // Check the pauseStatus to see if we are in the foreground
        // or background
        if (Application.isEditor)
        {
            return;
        }


        // Only resume is handled. If the SDK never finished initializing, Init is tried again
        // here.
        if (!pauseStatus)
        {
            //app resume
            if (FB.IsInitialized)
            {
                if (willUseEvents)
                {
                    FBAppEvents.LaunchEvent();
                }
               
            }
            else
            {
                FB.Init(InitCallback);
            }

        }

    }


    /// <summary>
    /// Raises the init callback event...
    /// </summary>
    private void InitCallback()
    {
 
        if (willUseEvents)
        {
            FBAppEvents.LaunchEvent();
        }

        // A login restored at init goes down the same path as a fresh login, so the data fetch and
        // the saved login callback both run.
        if (FB.IsLoggedIn)
        {
            OnLoginComplete();
        }
        
    }
    #endregion

    #region LEADERBOARD scoring
    #region InternalFunctions,etc
    /// <summary>
    /// The FB data update type. used In updateUì function, when query is term (OR for SocialController a core function will from controller to UI between)
    /// note that all of these parameters within this enumeration are called with an update call always but different strength
    /// </summary>
    public enum FBdataUpdateType
    {
        playerDetailsWithoutScore,
        friendsDetailsWithoutScore,
        fullDataGotAparent
    }
    /// <summary>
    /// Updates the GUI - Core function between SocialController and UI structs (popup, fb UI, etc)
    /// </summary>
    /// <param name="obtainedDataType">Obtained data type.</param>
    public void UpdateGUI(FBdataUpdateType obtainedDataType)
    {

        // The player is merged into the friends list only in the two leaderboard modes, and only
        // once full data has arrived. The UI refresh below runs for every update type.
        if (leaderboardPermission ==LeaderboardType.nonRealtimeLeaderboard || leaderboardPermission==LeaderboardType.realtimeLeaderboard)
            if (obtainedDataType == FBdataUpdateType.fullDataGotAparent)  SocialPropertyManager.instance.PlayerFriendJoin();
        if (FBUIHandler.instance != null) FBUIHandler.instance.UpdateUI();


    }

    /// <summary>
    /// The highscore override counter. use this method for updating the scores of friends internally rather than, manually calling this script a lot and directly interacting.
    /// </summary>
    static int counterHighScoreOverride = 0;
    #endregion

    #region GameMode and scoring methods
    /// <summary>
    /// The game mode. definition mathods for scoring functionalities of the game. 
    /// Match based call raises the point with a broader inner calculations - suitable for non-straight dynamic calculations (like your score raised by 1 but not 50 or something non-constant)
    /// absolute based call is for non-dynamic score raising (+100 points, firing and receiving)
    /// </summary>
    public enum GameMode
    {
        /// <summary>
        /// matchBased adds points to this match's score, and the highscore becomes the best match
        /// total. absolute adds points straight to the highscore, so negative increments lower it.
        /// </summary>
        matchBased, //relative
        absolute    //constant
    }

    /// <summary>
    /// End result of a game. this is a definition of a match-end point. Use this function for finishing and saving the online score at FB database.
    /// </summary>
    public static void EndGame()
    {
        // The two modes without scores return here, with no post and no save.
        if (instance.leaderboardPermission == LeaderboardType.loginShareOnly|| instance.leaderboardPermission == LeaderboardType.fullPlayerDetailsLoginShareNoScore) return;

        if (instance.scoreMode == GameMode.matchBased)
        {
            // In matchBased mode the match total replaces the highscore only when it beats it. The
            // match total is then cleared for the next match.
            if (SocialPropertyManager.FBuserScoreThisMatch > SocialPropertyManager.FBuserHighscore)
            {
                SocialPropertyManager.FBuserHighscore = SocialPropertyManager.FBuserScoreThisMatch;
                UpdatePlayerPref(); // local highscore update
            }
            SocialPropertyManager.FBuserScoreThisMatch = 0; // reset for this user - not for the leaderboard
        }
        
        //post highscore for both modes - in match-based case this could be deactivated but there is no difference in sense of duty
        FBShare.PostScore(SocialPropertyManager.FBuserHighscore);
        // The realtime post counter restarts after the end-of-match post, so the next periodic
        // post again needs a full cycle.
        counterHighScoreOverride = 0;
        // Saved for both modes. In absolute mode this is the only write in EndGame.
        PlayerPrefs.SetInt("HighScoreFB", SocialPropertyManager.FBuserHighscore); // returning of SPC finishes just after this auto-save is came to the code 
        
    }
    /// <summary>
    /// Updates the player preference highscore at FB - sorry for such an easy naming
    /// </summary>
    public static void UpdatePlayerPref()
    {
        if (!PlayerPrefs.HasKey("HighScoreFB"))
        {
            PlayerPrefs.SetInt("HighScoreFB", 0);
        }
        else
        {
            PlayerPrefs.SetInt("HighScoreFB", SocialPropertyManager.FBuserHighscore);
        }
    }

    /// <summary>
    /// Raises the score - this is the function which will be the in-game most communicated one. Whenever there is a point activity in your game (enemy kill, boss kill, your target destroyed, 
    /// win zone get outside a fight, etc) you may fire this function by any increment value your game designers advice you.
    /// If using the mode as match-based, this may not be matching you reason (maybe enemy is set to give semi-stable amopunt of points, that is this parameter required to be increased!!)
    /// </summary>
    /// <param name="increment">Increment.</param>
    public static void RaiseScore(int increment)
    {

        // Score calls are ignored in loginShareOnly and fullPlayerDetailsLoginShareNoScore.
        if (instance.leaderboardPermission == LeaderboardType.loginShareOnly || instance.leaderboardPermission == LeaderboardType.fullPlayerDetailsLoginShareNoScore) return;

        if (instance.scoreMode == GameMode.matchBased)
        {
            SocialPropertyManager.FBuserScoreThisMatch += increment;
            // For example, with a highscore of 50, a match total of 48 plus 5 gives 53, which
            // becomes the new highscore. A total of 48 leaves it at 50.
            if (SocialPropertyManager.FBuserScoreThisMatch > SocialPropertyManager.FBuserHighscore)
            {
                SocialPropertyManager.FBuserHighscore = SocialPropertyManager.FBuserScoreThisMatch;
                UpdatePlayerPref();
                // After the early return, only realtimeLeaderboard gets here.
                // nonRealtimeLeaderboard posts only in EndGame.
                if (instance.leaderboardPermission != LeaderboardType.nonRealtimeLeaderboard)
                {

                    counterHighScoreOverride++;
                    // The test is strictly greater: with realtimeHighscorePostCycle 10, the 11th
                    // counted raise posts the score.
                    if (counterHighScoreOverride > instance.realtimeHighscorePostCycle)
                    {

                        // Once the post completes, the player data is fetched again so the
                        // leaderboard shows the new score.
                        FBShare.PostScore(SocialPropertyManager.FBuserHighscore,FBGraph.GetFBDataFromPlayerEntryPoint);
                        counterHighScoreOverride = 0;
                        
                    }
                }
                     
            }

        }
        else
        {
            // In absolute mode every increment counts toward the post cycle, not only new bests.
            SocialPropertyManager.FBuserHighscore += increment;
            UpdatePlayerPref();
            if (instance.leaderboardPermission != LeaderboardType.nonRealtimeLeaderboard)
            {

                counterHighScoreOverride++;
                if (counterHighScoreOverride > instance.realtimeHighscorePostCycle)
                {

                    FBShare.PostScore(SocialPropertyManager.FBuserHighscore, FBGraph.GetFBDataFromPlayerEntryPoint);
                    counterHighScoreOverride = 0;

                }
            }

        }
        
    }
    #endregion

    #region leaderboardTypes and options
    /// <summary>
    /// The type of the leaderboard. Note that even use only (LoginShareOnly mode), login and sharing information is valid as far as no criteria changed in FB Site (FB.DEvelopels/FB.apps/yourApp/MenuSettings/PermissionsAndSo)
    /// </summary>
    public enum LeaderboardType
    {
        loginShareOnly,                     //can login and share with this permission criteria - no friends permission etc
        fullPlayerDetailsLoginShareNoScore, //can login, share, see profile details of the competitors but no scores!
        nonRealtimeLeaderboard,             //traditional leaderboard : Get/Raise score price = higher performance, not that realtime 
        realtimeLeaderboard                 //Real time leaderboard : Get/Raise score price = affects performance, more connection, realtime (more communication)
    }
    #endregion

    #endregion
}
