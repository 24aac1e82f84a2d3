/*
 * Holds the build names of the game's scenes as inspector fields and copies them into static
 * fields in Start. Other scripts can then load a scene by name without a reference to this
 * component. The static names stay null until an instance's Start has run, and the last instance
 * to start sets them.
 */
using UnityEngine;

public class GameSceneController : MonoBehaviour
{
    public string mainMenuSceneName = "1.Menu";
    public string loadingSceneName = "2.Loading";
    public string progressionSceneName = "3.ProgessionScene";
    public string targetBriefSceneName = "4.TargetBrief";
    public string gameplaySceneName = "5.Gameplay";
    public string winLooseSceneName = "6.WinLose";
    public string tutorialSceneName = "7.Tutorial";
    public static string mainMenuSceneNameST;
    public static string loadingSceneNameST;
    public static string progressionSceneNameST;
    public static string targetBriefSceneNameST;
    public static string gameplaySceneNameST;
    public static string winLooseSceneNameST;
    public static string tutorialSceneNameST;

    // Start is called before the first frame update
    void Start()
    {
        // Values set in the inspector replace these defaults before Start copies them.
        mainMenuSceneNameST = mainMenuSceneName;
        loadingSceneNameST = loadingSceneName;
        progressionSceneNameST = progressionSceneName;
        targetBriefSceneNameST = targetBriefSceneName;
        gameplaySceneNameST = gameplaySceneName;
        winLooseSceneNameST = winLooseSceneName;
        tutorialSceneNameST = tutorialSceneName;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
