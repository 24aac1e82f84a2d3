/*
 * Fills a fake loading bar in random steps. When the bar is full, it shows either a
 * play-or-tutorial choice or, on the very first run, the tutorial. The bar's image components are
 * then removed. Analytics events with level numbers are sent on pause and quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scr_Loading : MonoBehaviour {

    public Image ui_loading;
    public Image ui_back;
    public GameObject ui_play_tutorial;
    public GameObject ui_tutorial;
    bool is_fully_loaded;
    public float ft_loaded;

    // Use this for initialization
    void Start () {
        is_fully_loaded = false;
        ui_play_tutorial.SetActive(false);
        ui_tutorial.SetActive(false);
        ft_loaded = 0;
        ui_loading.fillAmount = 0;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogScreen(SceneManager.GetActiveScene().name);
        }
    }

    void OnApplicationQuit()
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
            GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
            // Only the quit path disposes the analytics instance.
            GoogleAnalyticsV4.instance.Dispose();
        }

        UnityEngine.Analytics.Analytics.CustomEvent("gameOver", new System.Collections.Generic.Dictionary<string, object>
        {
          { "Current Level", GameManager.GetCurrentRoundNumber() },
          { "Unlocked Level", GameManager.GetUnlockedLevelNumber() }
        });
    }

    void OnApplicationPause(bool isPaused)
    {

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
            GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
        }

        UnityEngine.Analytics.Analytics.CustomEvent("gameOver", new System.Collections.Generic.Dictionary<string, object>
        {
          { "Current Level", GameManager.GetCurrentRoundNumber() },
          { "Unlocked Level", GameManager.GetUnlockedLevelNumber() }
        });
    }

    // Update is called once per frame
    void Update () {

            // Advances on roughly one frame in ten by 0.02 to 0.05. That averages about 29
            // advances, or around five seconds at 60 frames per second, so the speed depends on
            // frame rate.
            if (is_fully_loaded==false && UnityEngine.Random.Range(0f, 1f) < 0.1)
            {
                float step = UnityEngine.Random.Range(0.02f, 0.05f);
                this.ft_loaded += step;

                if (ft_loaded >= 1)
                {
                    // Clamped so the fill never goes past full. Setting the flag also stops Update
                    // from touching the images after they are destroyed below.
                    this.ft_loaded = 1;
                    this.is_fully_loaded = true;
                }
                this.ui_loading.fillAmount = ft_loaded;

                if (is_fully_loaded)
                {
                    // The "YES" flag persists in PlayerPrefs, so only the first completed load
                    // shows the tutorial directly.
                    if (PlayerPrefs.GetString("atleastOneTimePlayed", string.Empty)=="YES")
                    {
                        ui_play_tutorial.SetActive(true);
                    }
                    else
                    {
                        PlayerPrefs.SetString("atleastOneTimePlayed", "YES");
                        ui_tutorial.SetActive(true);
                    }
                    this.ui_back.gameObject.SetActive(false);
                    // These destroy the Image components only; their GameObjects remain.
                    Destroy(this.ui_loading);
                    Destroy(this.ui_back);
                }

            }
    }
}
