/*
 * Builds the pre-match briefing text for the current round from GameController.currentRound and
 * shows it with the opponent's picture. Start fills Str_Topline and Str_BottomLine, collects the
 * candidate opponent images from the children of img_opponent, writes the setup into a Target,
 * then copies image and text into the UI. Only the opponent index and the two strings reach the
 * screen. Update keeps turning the skybox, and NowLoadGameScene moves on to gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds one match setup as plain public fields. The constructor leaves nt_score_bd at its default
/// of zero.
/// </summary>
[SerializeField]
public class Target
{
    public int nt_index_opponent;
    public int nt_score_bd;
    public int nt_wkt_bd;
    public string str_opponent_name;
    public int nt_score_opponent;
    public int nt_wkt_opponent;
    public int nt_run_requred;
    public int nt_overs_remaining;

    public Target()
    {
        nt_index_opponent = 0;
        nt_wkt_bd = 0;
        str_opponent_name = string.Empty;
        nt_score_opponent = 0;
        nt_wkt_opponent = 0;
        nt_run_requred = 0;
        nt_overs_remaining = 0;
    }
}

public class ControllerTargetVS : MonoBehaviour {

    public Target target;
    public Text txt_bd_run;
    public Material mat_sky;
    public Text txt_needs;
    
    public Image img_opponent;

    public int CurrentOpponent;
    public string Str_Topline;
    public string Str_BottomLine;

    public List<Image> lst_img_opponets;

    void OnApplicationQuit()
    {
        if(GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
            GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
            GoogleAnalyticsV4.instance.Dispose();
        }

        UnityEngine.Analytics.Analytics.CustomEvent("gameOver", new System.Collections.Generic.Dictionary<string, object>
        {
          { "Current Level", GameManager.GetCurrentRoundNumber() },
          { "Unlocked Level", GameManager.GetUnlockedLevelNumber() }
        });
    }

    void OnApplicationPause()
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

    // Use this for initialization
    void Start () {

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogScreen(SceneManager.GetActiveScene().name);
        }

        // Must come before SetOpponent below, which copies this index into target.
        CurrentOpponent = GameController.currentRound.GetOpponentIndex();
        // This runs before target is created and only reads GameController.currentRound.
        SetTargetInformation();
        foreach (Transform child in img_opponent.gameObject.transform)
        {
            // Each child Image is a candidate picture, indexed in child order by the opponent
            // index.
            lst_img_opponets.Add(child.GetComponent<Image>());
        }
        target = new Target();
        target.nt_index_opponent = 0;
        target.nt_score_bd = 188;
        target.nt_wkt_bd = 10;
        target.nt_score_opponent = 172;
        target.nt_wkt_opponent = 6;
        target.nt_run_requred = 12;
        target.nt_overs_remaining = 2;

        // Overwrites the values assigned just above. Of these arguments, only CurrentOpponent is
        // used later, by LoadAllContents.
        SetOpponent(CurrentOpponent, 198, 10, "India", 350, 6, 12, 2);
        LoadAllContents();

    }

    public void SetOpponent(int nt_index, int nt_score_bd, int nt_wkt_bd, string str_opponent_name, int nt_score_opponent, int nt_wkt_opponent, int nt_run_requred, int nt_overs_remaining)
    {
        target.nt_index_opponent = nt_index;
        target.nt_score_bd = nt_score_bd;
        target.nt_wkt_bd = nt_wkt_bd;
        target.str_opponent_name = str_opponent_name;
        target.nt_score_opponent = nt_score_opponent;
        target.nt_wkt_opponent = nt_wkt_opponent;
        target.nt_run_requred = nt_run_requred;
        target.nt_overs_remaining = nt_overs_remaining;
    }

    public void LoadAllContents()
    {
        // An index beyond the collected child images leaves img_opponent's current sprite as it
        // is.
        if (target.nt_index_opponent < lst_img_opponets.Count)
        {
            img_opponent.sprite = lst_img_opponets[target.nt_index_opponent].sprite;
        }
        txt_bd_run.text = Str_Topline;
        txt_needs.text = Str_BottomLine;
    }

    public void SetTargetInformation()
    {
        string firstHalf = string.Empty;

        // Example: with initialRun 150 and wicket 4, this gives "<name> 150/6", because the second
        // number is 10 minus wicket.
        firstHalf = GameController.currentRound.GetOpponentName() + " " + GameController.currentRound.initialRun + "/" + (10 - GameController.currentRound.wicket);

        string secondHalf = string.Empty;
        if (GameController.currentRound.winCondition == WinningCondition.dropWicket)
        {
            secondHalf = "Bangladesh is yet to bat.";
        }
        else
        {
            // Example: initialRun 150 and run 30 give "Bangladesh 179/<lost count>", one run short
            // of the 180 total.
            secondHalf = "Bangladesh " + (GameController.currentRound.initialRun + GameController.currentRound.run - 1) + "/" + GameController.currentRound.BangladeshWicketLostCount;
        }

        if (GameController.currentRound.winCondition == WinningCondition.dropWicket)
        {
            // In a wicket-taking round the opponent's line comes first; in a chase the Bangladesh
            // line comes first.
            Str_Topline = firstHalf + System.Environment.NewLine + secondHalf;
        }
        else
        {
            Str_Topline = secondHalf + System.Environment.NewLine + firstHalf;
        }
        //line 2
        if (GameController.currentRound.winCondition == WinningCondition.dropWicket)
        {
            string wicketString = string.Empty;
            if(GameController.currentRound.wicket > 1)
            {
                wicketString = "wickets";
            }
            else
            {
                wicketString = "wicket";
            }

            string overString = string.Empty;
            // ball / 6 is integer division, so 12 balls give 2 "overs", while 6 to 11 balls give 1
            // "over".
            if ((GameController.currentRound.ball / 6) > 1)
            {
                overString = "overs";
            }
            else
            {
                overString = "over";
            }
            // Example: wicket 3 and ball 12 give "Take 3 wickets" and "Within 2 overs!" on two
            // lines.
            Str_BottomLine = "Take " + GameController.currentRound.wicket + " " + wicketString + System.Environment.NewLine + " Within " + (GameController.currentRound.ball / 6).ToString() + " " + overString + "!";
        }
        else
        {
            string overString = string.Empty;
            if ((GameController.currentRound.ball / 6) > 1)
            {
                overString = "overs";
            }
            else
            {
                overString = "over";
            }
            // Example: run 30 and ball 18 give "<name> needs 30 runs" and "to win within 3 overs".
            Str_BottomLine = GameController.currentRound.GetOpponentName() + " needs " + GameController.currentRound.run + " runs" + System.Environment.NewLine + " to win within " + (GameController.currentRound.ball / 6).ToString() + " " + overString;
        }
    }

    public void OnAllAnimationsFinish()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        // Writes Time.time to the current skybox material (not mat_sky), so the rotation keeps
        // growing with play time.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time);
    }

    public void NowLoadGameScene()
    {
        SceneManager.LoadScene(GameSceneController.gameplaySceneNameST);
    }
}
