/*
 * Runs the main menu. It restores the saved name, mobile number and score from PlayerPrefs into
 * GameController's statics. It validates the registration form and chains WWW coroutines: check
 * whether the number exists, then either reset an existing user's score or register a new one,
 * then load the loading scene. It also fills up to ten leaderboard rows through SrvControl.
 * Analytics events go to GoogleAnalyticsV4 and Unity Analytics on start, on button presses, on
 * pause and on quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class MainMenuUIcontroller : MonoBehaviour 
{
	public static bool soundOn=true;

	public static MainMenuUIcontroller instance;

	int currentTutorialID=0;

	public Text userMobileNoRegistration;
	public Text userNameRegistration;
	public Button registrationSubmitButton;
	public Button leaderboardButton;

	public GameObject loader;
	public GameObject nameErrorNotif;
	public GameObject mobNumErrorNotif;
	public GameObject networkErrorNotif;

	RegisteredUserDetails savedDetails;

	/// <summary>
	/// These are leaderboard rows indexed by rank. With ten or more entries, indices 0..9 are
	/// written, so each array needs ten elements.
	/// </summary>
	public Text[] nameUser;
	public Text[] scoreUser;
	public Button facebookLoginButton;
	public Button quitButton;
	public AudioSource mainMenuSoundSRC;

	/// <summary>
	/// These are press counters sent as the analytics value and then incremented. Being static,
	/// they keep counting across scene reloads in one run.
	/// </summary>
	static int lb_buttonPress=0;
	static int play_buttonPress=0;
	public static int rules_buttonPress=0;



    #region UserExistanceCheckingMethods
    /// <summary>
    /// Disables the buttons and requests the URL. It reports one of three outcomes. networkError
    /// carries the error text. noSuchUserFound covers an empty body or exactly "No user found". Any
    /// other body is userFound, with details parsed by CricketUtility.GetUserDetailsOnCheckURL.
    /// With a null callback the request still runs but nothing is reported.
    /// </summary>
    IEnumerator CheckUser(System.Action<CheckUserStatus, string, RegisteredUserDetails> OnFinishCheckingOfUserExistance,
                          string urlToCheckUserExistance)
    {
        InActiveAllButtons();
        WWW www = new WWW(urlToCheckUserExistance);
        // Yielding the WWW suspends the coroutine until the download finishes.
        yield return www; 
        if (www.error != null)
        {
            if (OnFinishCheckingOfUserExistance != null)
                OnFinishCheckingOfUserExistance(CheckUserStatus.networkError, www.error, null);
        }
        else//request goes fine
        {
            if (www.text == string.Empty || www.text == null)
            {
                if (OnFinishCheckingOfUserExistance != null)
                    OnFinishCheckingOfUserExistance(CheckUserStatus.noSuchUserFound, string.Empty, null);
            }
            else
            {
                if (www.text == "No user found")
                {
                    if (OnFinishCheckingOfUserExistance != null)
                        OnFinishCheckingOfUserExistance(CheckUserStatus.noSuchUserFound, www.text, null);
                }
                else
                {
                    if (OnFinishCheckingOfUserExistance != null)
                    {
                        RegisteredUserDetails userDetails = CricketUtility.GetUserDetailsOnCheckURL(www.text);
                        OnFinishCheckingOfUserExistance(CheckUserStatus.userFound, www.text, userDetails);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Disables the buttons and requests the registration URL. On a network error it reports
    /// networkError with the error text. Otherwise the status starts as emptyData and
    /// CricketUtility.GetUserDetailsOnRegistrationURL may replace it through ref.
    /// </summary>
    IEnumerator RegisterUser(System.Action<RegistrationResponseType, string, RegisteredUserDetails> callback, string urlToRegister)
    {
        InActiveAllButtons();
        WWW www = new WWW(urlToRegister);
        yield return www;
        if (www.error != null)
        {
            if (callback != null)
                callback(RegistrationResponseType.networkError, www.error, null);
        }
        else
        {
            RegistrationResponseType status = RegistrationResponseType.emptyData;
            RegisteredUserDetails userDetails = CricketUtility.GetUserDetailsOnRegistrationURL(www.text, ref status);
            if (userDetails == null)
            {
                // Debug.Break pauses the player in the Editor when parsing gives no details. The
                // callback is still called afterwards.
                Debug.Break();
            }
            callback(status, www.text, userDetails);
        }
    }
    #endregion

    /// <summary>
    /// FindObjectsOfType returns only active objects, so the else branch logs a case that should
    /// not occur. Buttons stay non-interactable afterwards. Each registration path in this class
    /// ends in a scene load.
    /// </summary>
    void InActiveAllButtons()
    {
        Button[] allButtons = FindObjectsOfType<Button>();
        for (int i = 0; i < allButtons.Length; i++)
        {
            if (allButtons[i].gameObject.activeInHierarchy)
                allButtons[i].interactable = false;
            else
                Debug.LogError("engine found inactive objects through FindObjectsOfType()... methods");
        }
    }
    /// <summary>
    /// Disables buttons, activates the animator's object and plays the state. "ButtonShow" starts
    /// from zero scale. Each unpaused frame it checks layer 0 and ends once the named state passes
    /// 98 percent of its normalized time. "ButtonHide" also deactivates the object. Paused frames
    /// just wait.
    /// </summary>
    IEnumerator PlayAndWaitForAnimation(string animationName, Animator animator)
    {
        InActiveAllButtons();
        animator.gameObject.SetActiveSWT(true);
        if (animationName == "ButtonShow")
        {
            animator.transform.localScale = Vector3.zero;
        }
        animator.Play(animationName);
        while (true)
        {
            if (PauseResumeController.IsGamePaused == false)
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName(animationName) && stateInfo.normalizedTime > 0.98f)
                {
                    if (stateInfo.IsName("ButtonHide"))
                        animator.gameObject.SetActiveSWT(false);
                    break;
                }
            }
           
            
            yield return null;
        }
    }
	
	void Start () 
	{
		instance = this;
		
		string firstTimeFlag=PlayerPrefs.GetString("firstTimeFlag",string.Empty);
		string userName=PlayerPrefs.GetString("playerName",string.Empty);
		string mobileNo=PlayerPrefs.GetString("playerMobileNo",string.Empty);
		int score=PlayerPrefs.GetInt("playerScore",0);

        // IsGamePaused is static and can carry over from an earlier scene, so the menu starts
        // unpaused.
        PauseResumeController.IsGamePaused = false;
		
		// A "YES" flag or a missing name or number leaves the GameController statics unchanged.
		// Only a complete saved record is copied into them.
		if(firstTimeFlag=="YES"|| userName==string.Empty || mobileNo==string.Empty)
		{
		}
		else//userinfo was saved
		{
			GameController.userName=userName;
			GameController.mobileNo=mobileNo;
			GameController.score=score;
		}

		if(GoogleAnalyticsV4.instance!=null)
		{
			GoogleAnalyticsV4.instance.LogScreen(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
			GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());

			TimingHitBuilder timingBuilder = new TimingHitBuilder();
			// Each campaign field that comes back null is sent as an empty string in the timing
			// hit. The timing interval is a fixed 50.
			string campName=timingBuilder.GetCampaignName()!=null? timingBuilder.GetCampaignName():string.Empty;
			string campSource=timingBuilder.GetCampaignSource()!=null? timingBuilder.GetCampaignSource(): string.Empty;
			string campMedium=timingBuilder.GetCampaignMedium()!=null? timingBuilder.GetCampaignMedium() :string.Empty;
			string campKeyword=timingBuilder.GetCampaignKeyword()!=null?timingBuilder.GetCampaignKeyword() : string.Empty;
			string campContent=timingBuilder.GetCampaignContent()!=null? timingBuilder.GetCampaignContent() : string.Empty;
			string campID=timingBuilder.GetCampaignID()!=null? timingBuilder.GetCampaignID(): string.Empty;
			
			GoogleAnalyticsV4.instance.LogTiming(new TimingHitBuilder()
												.SetTimingCategory("Loading")
				                                .SetTimingInterval(50)
				                                .SetTimingName(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				                                .SetTimingLabel("First load")
				                                .SetCampaignName(campName)
				                                .SetCampaignSource(campSource)
				                                .SetCampaignMedium(campMedium)
				                                .SetCampaignKeyword(campKeyword)
				                                .SetCampaignContent(campContent)
				                                .SetCampaignID(campID));
		}
	}
	
	void OnEnable()
	{
		// instance is set in Awake, OnEnable and Start, so it points to the latest enabled menu
		// controller.
		instance=this;
	}
	
	void Awake()
	{
		instance=this;
	}


	void Update() 
	{
		// Backup for Andrroid ESC key and IOS Back button

		if(Input.GetKeyDown(KeyCode.U))
		{
			// Clearing every key removes the saved name and number. The next Play press then shows
			// the registration panel again.
			PlayerPrefs.DeleteAll();
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Trims the text with CricketUtility.GetTrimmedMobileNumber. The result must parse as a double
	/// and be 10 to 14 characters long. "9876543210" (10 characters) passes; "12345" fails. Numeric
	/// text with a decimal point also passes if its length fits.
	/// </summary>
	bool IsMobileNoValid(string mobileNoStr)
	{
        mobileNoStr = CricketUtility.GetTrimmedMobileNumber(mobileNoStr);
		double result;
		bool isTrue = double.TryParse(mobileNoStr, out result);
        if (mobileNoStr.Length > 9 && mobileNoStr.Length < 15 && isTrue == true)
            return true;
        else
            return false;
	}
	
	public void PressOkArrowRegistrationButton()
	{
		SceneManager.LoadScene(GameSceneController.loadingSceneNameST);
	}
	/// <summary>
	/// The name must be ASCII letters only and 4 to 14 characters long. "Sam" fails on length;
	/// "Samuel" passes; digits or spaces fail the pattern.
	/// </summary>
	bool IsUserNameValid(string userNameStr)
    {
        bool isTrue = System.Text.RegularExpressions.Regex.IsMatch(userNameStr, @"^[a-zA-Z]+$");
        if (userNameStr.Length > 3 && userNameStr.Length < 15 && isTrue == true)
            return true;
        else
            return false;
	}
	
	/// <summary>
	/// Checks the untrimmed text: true when it starts with "018" or "18". It reads the first three
	/// characters directly.
	/// </summary>
	bool IsItVelrolorNumber(string mobNo)
	{
		if(mobNo[0]=='0' && mobNo[1]=='1' && mobNo[2]=='8')
		{
			return true;
		}
		else if(mobNo[0]=='1' && mobNo[1]=='8')
		{
			return true;
		}

		return false;
	}
	
	public void PressRegistrationSubmitButton()
	{
        registrationSubmitButton.interactable = false;
		// Both fields are checked here. On failure each invalid field shows its own notice, so
		// both can appear, and the submit button is enabled again.
		if (IsMobileNoValid(userMobileNoRegistration.text) && IsUserNameValid(userNameRegistration.text))
		{
            loader.SetActive(true);
            // The existence check uses the trimmed number, matching the number used for
            // registration.
            string checingUserFromDBurl = "http://game-server.example/api/user/" + CricketUtility.GetTrimmedMobileNumber(userMobileNoRegistration.text);
            StartCoroutine(CheckUser(OnCheckUserExistanceWhileRegistration, checingUserFromDBurl));

			// This method only ever stores "NO" for this key, and only when the number fails that
			// prefix test.
			if(IsItVelrolorNumber(userMobileNoRegistration.text)==false)
			{
				PlayerPrefs.SetString("VELROLOR","NO");
			}
		}
        else
        {
            registrationSubmitButton.interactable = true;
            if (IsMobileNoValid(userMobileNoRegistration.text) == false)
                mobNumErrorNotif.SetActive(true);
            if (IsUserNameValid(userNameRegistration.text) == false)
                nameErrorNotif.SetActive(true);
        }
	}

    /// <summary>
    /// There are three outcomes. A found user is saved locally with score 0 and the server score is
    /// reset to 0; OnPostScore finishes. A network error shows a notice and loads the loading scene
    /// after 4 seconds. Anything else, including userFound with null details, goes on to
    /// registration.
    /// </summary>
    void OnCheckUserExistanceWhileRegistration(CheckUserStatus status, string statusStr, RegisteredUserDetails userDetails)
    {
        if (status == CheckUserStatus.userFound && userDetails != null)//alrady exsted, save it in local storage
        {
            PlayerPrefs.SetString("playerName", userDetails.userName);
            PlayerPrefs.SetString("playerMobileNo", userDetails.phoneNumber);
            PlayerPrefs.SetInt("playerScore", 0);
            GameController.score = 0;
            GameController.userName = userDetails.userName;
            GameController.mobileNo = userDetails.phoneNumber;
            string urlToEditUser = "http://game-server.example/api/user/" + GameController.mobileNo + "/0";//set score to zeo on first registration attept

            StartCoroutine(SendScore(urlToEditUser, OnPostScore));

        }
        else if (status == CheckUserStatus.networkError)//error occurerd
        {
            loader.SetActive(false);
            networkErrorNotif.SetActive(true);
            // Invoke calls by name, so this string must match LoadLoadingSceneNowNetError.
            Invoke("LoadLoadingSceneNowNetError", 4f);
        }
        else//no such user or no valid details, do registration
        {
            // The registration path carries the typed name, the trimmed number and an email built
            // from the name.
            string urlToRegister = "http://game-server.example/api/user/" + userNameRegistration.text
                                    + "/" + CricketUtility.GetTrimmedMobileNumber(userMobileNoRegistration.text) + "/" +
                                                                          userNameRegistration.text + "@gmail.com";
            StartCoroutine(RegisterUser(OnFinishRegistrationQuery, urlToRegister));//register rightnow
        }
    }

    /// <summary>
    /// Only success writes firstTimeFlag "NOPE". That makes later Start and Play calls treat the
    /// user as saved. A failure shows the network notice and uses the same 4-second delayed load.
    /// </summary>
    void OnPostScore(bool success)
    {
        loader.SetActive(false);
        if (success)
        {
            PlayerPrefs.SetString("firstTimeFlag", "NOPE");
            SceneManager.LoadScene(GameSceneController.loadingSceneNameST);
        }
        else//error occurerd
        {
            networkErrorNotif.SetActive(true);
            Invoke("LoadLoadingSceneNowNetError", 4f);
        }
    }

    /// <summary>
    /// The response body is ignored. The callback gets true exactly when the WWW reports no error.
    /// </summary>
    IEnumerator SendScore(string url, System.Action<bool> callback = null)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            if (callback != null)
                callback(true);
        }
        else
        {
            if (callback != null)
                callback(false);
        }
    }

    void LoadLoadingSceneNowNetError()
    {
        SceneManager.LoadScene(GameSceneController.loadingSceneNameST);
    }

    /// <summary>
    /// Only registered or alreadyExists saves the returned details and sets the flag. Any other
    /// status, including networkError, only hides the loader. The loading scene loads in every
    /// case.
    /// </summary>
    void OnFinishRegistrationQuery(RegistrationResponseType serverResponse, string statusDetails, RegisteredUserDetails userDetails)
    {
        if (serverResponse == RegistrationResponseType.registered || serverResponse == RegistrationResponseType.alreadyExists)
        {
            PlayerPrefs.SetString("playerName", userDetails.userName);
            PlayerPrefs.SetString("playerMobileNo", userDetails.phoneNumber);
            PlayerPrefs.SetInt("playerScore", userDetails.score);
            GameController.score = userDetails.score;
            GameController.userName = userDetails.userName;
            GameController.mobileNo = userDetails.phoneNumber;
            PlayerPrefs.SetString("firstTimeFlag", "NOPE");
            savedDetails = userDetails;
        }
        loader.SetActive(false);
        SceneManager.LoadScene(GameSceneController.loadingSceneNameST);
    }
	
    /// <summary>
    /// Ignored while paused. Otherwise the loader shows until OnGetLeaderboardData runs. The
    /// analytics value is the press count before the increment.
    /// </summary>
    public void PressLeaderboardButton()
    {
        if (PauseResumeController.IsGamePaused == true)
        {
            return;
        }
        else
        {
            loader.SetActive(true);
            SrvControl.instance.StartGettingLeaderboard(OnGetLeaderboardData);
            if (GoogleAnalyticsV4.instance != null)
                GoogleAnalyticsV4.instance.LogEvent("ButtonPress", "Press LeaderBoard Button", "Button", lb_buttonPress++);
        }
    }

    void OnShowLeaderboardPanel()
    {
    }

    /// <summary>
    /// The loader is hidden first. With errorFlag false it only logs errorDetails. With true it
    /// fills rows in list order, for example "3 name" for the third entry. Entries past the tenth
    /// are skipped.
    /// </summary>
    void OnGetLeaderboardData(Leaderboard leaderboard, bool errorFlag, string errorDetails)
    {
        loader.SetActive(false);
        if (errorFlag == false)
        {
            Debug.LogError("can not get leaderboard data, the error: " + errorDetails);
        }
        else
        {
            for (int i = 0; i < leaderboard.leaderboard.Count; i++)
            {
                if (i > 9)
                    break;
                nameUser[i].text = string.Empty + (i + 1) + " " + leaderboard.leaderboard[i].name;
                scoreUser[i].text = string.Empty + leaderboard.leaderboard[i].score;
            }
        }
    }
	
	
	public void PressPlayButton()
	{
        facebookLoginButton.gameObject.SetActive(false);
        quitButton.gameObject.SetActive(false);

        // PlayerPrefs is re-read here because registration can change the keys after Start ran.
        // The test matches Start's. Analytics is logged on either path.
        string firstTimeFlag = PlayerPrefs.GetString("firstTimeFlag", string.Empty);
        string userName = PlayerPrefs.GetString("playerName", string.Empty);
        string mobileNo = PlayerPrefs.GetString("playerMobileNo", string.Empty);
        int score = PlayerPrefs.GetInt("playerScore", 0);

        if (firstTimeFlag == "YES" || userName == string.Empty || mobileNo == string.Empty)
        {
            UI_Controller.instance.BringRegistrationPanel();
        }   
        else
        {
            SceneManager.LoadScene(GameSceneController.loadingSceneNameST);
        }

		if(GoogleAnalyticsV4.instance!=null)
			GoogleAnalyticsV4.instance.LogEvent("ButtonPress", "Press Play Button", "Button",play_buttonPress++);

	}

	void OnApplicationQuit()
	{
		if(GoogleAnalyticsV4.instance!=null)
		{
			GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
			GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
			// GoogleAnalyticsV4 is disposed only on quit. Pausing keeps it alive so it can log
			// after resume.
			GoogleAnalyticsV4.instance.Dispose();
        }

        string eventName = "gameOver";
        Dictionary<string, object> eventList = new Dictionary<string, object>
            {
                {"Current Level", GameManager.GetCurrentRoundNumber()},
                {"Unlocked Level", GameManager.GetUnlockedLevelNumber()}
            };
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventList);
	}
	
	void OnApplicationPause(bool isPaused)
	{
		// Only the move into pause logs; resuming returns at once. The events match those sent on
		// quit.
		if(!isPaused)
			return;
		if(GoogleAnalyticsV4.instance!=null)
		{
			GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
			GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
		}
        string eventName = "gameOver";
        Dictionary<string, object> eventList = new Dictionary<string, object>
            {
                {"Current Level", GameManager.GetCurrentRoundNumber()},
                {"Unlocked Level", GameManager.GetUnlockedLevelNumber()}
            };
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventList);
	}
}
