/*
 * Singleton for the tutorial scene that ends a ball by showing the retry panel and reports
 * analytics. Start logs the scene name to Google Analytics when that instance exists. Quitting or
 * pausing sends the current and unlocked level numbers to Google Analytics and as a Unity
 * Analytics "gameOver" custom event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class TutorialGameManager : MonoBehaviour
{
    public static TutorialGameManager instance;
    public MonoBehaviour[] allScripts;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogScreen(SceneManager.GetActiveScene().name);
        }
    }

    void Update()
    {
        // Rebuilds the array of active MonoBehaviours in the scene on every frame.
        allScripts = GameObject.FindObjectsOfType<MonoBehaviour>();
    }

    public void FinishTheBall()
    {
        TutorialUIController.instance.ShowRetryPanel();
    }

    void OnApplicationQuit()
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
            GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
            // Disposed only on quit; the pause handler leaves it alive because the app may resume.
            GoogleAnalyticsV4.instance.Dispose();
        }

        string eventName = "gameOver";
        Dictionary<string, object> eventParam = new Dictionary<string, object>
        {
            { "Current Level", GameManager.GetCurrentRoundNumber() },
            { "Unlocked Level",GameManager.GetUnlockedLevelNumber() }
        };
        // Sent even when Google Analytics is absent, because it sits outside the null check.
        Analytics.CustomEvent(eventName, eventParam);
    }


    /// <summary>
    /// Unity also calls this on resume; the events are sent on pause only.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        if (!isPaused)
            return;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
            GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
        }
        string eventName = "gameOver";
        Dictionary<string, object> eventParam = new Dictionary<string, object>
        {
            { "Current Level", GameManager.GetCurrentRoundNumber() },
            { "Unlocked Level",GameManager.GetUnlockedLevelNumber() }
        };
        Analytics.CustomEvent(eventName, eventParam);
    }
}
