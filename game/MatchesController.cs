/*
 * Manages per-stadium panels that list matches. Start gathers the children of Matches and hides
 * them all. ProgressionManager then supplies the unlocked level and the highest unlocked stadium
 * through SetRoundValue. ShowMatchList opens one panel and locks or unlocks its buttons. Selecting
 * a match sets the next round and loads the briefing scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MatchesController : MonoBehaviour
{
    public GameObject BGImage;
    public Color DarkColor;
    public GameObject Matches;
    public GameObject[] allMatches;
    public int CurrentRound;
    private int RoundValue;
    private int MaxUnlockedStadium;
    private int CurrentMatch;

    void Start()
    {
        //create an array of the matchs user has won
        allMatches = new GameObject[Matches.transform.childCount];
        // Every panel starts hidden, and its array index equals the stadium index later passed to
        // ShowMatchList.
        for (int i = 0; i < Matches.transform.childCount; i++) //loop through for each round won
        {
            allMatches[i] = Matches.transform.GetChild(i).gameObject;
            allMatches[i].gameObject.SetActive(false);
        }
    }

    public void SetRoundValue(int round, int stadiumNum)
    {
        RoundValue = round;
        MaxUnlockedStadium = stadiumNum;
    }

    public void ShowMatchList(int selectedMatcheList)
    {
       // Position within a block of four: RoundValue 6 gives 2, and 8 gives 4 rather than 0.
       int level = RoundValue % 4;
        if(level == 0)
        {
            level = 4;
        }

        // Remembered so the close button and TurnOffCurrentPanel act on the same panel.
        CurrentMatch = selectedMatcheList;
        allMatches[selectedMatcheList].SetActive(true);

        // Stadiums below MaxUnlockedStadium keep their buttons as they are. Only the current
        // stadium and those above it are re-gated.
        if (selectedMatcheList >= MaxUnlockedStadium)
        {
            // Locks every child except the last, darkening its "Image" child and showing its lock
            // marker if one is set.
            for (int i = 0; i < allMatches[selectedMatcheList].transform.childCount - 1; i++)
            {
                allMatches[selectedMatcheList].transform.GetChild(i).gameObject.GetComponent<Button>().enabled = false;
                allMatches[selectedMatcheList].transform.GetChild(i).FindChild("Image").gameObject.GetComponent<Image>().color = DarkColor;

                LockIMG lockIMG = allMatches[selectedMatcheList].transform.GetChild(i).FindChild("Image").GetComponent<LockIMG>();
                if (lockIMG != null && lockIMG.lockObject != null)
                {
                    allMatches[selectedMatcheList].transform.GetChild(i).FindChild("Image").GetComponent<LockIMG>().lockObject.SetActive(true);
                }
            }

            // Then unlocks the first level children again. Example: RoundValue 6 leaves matches 0
            // and 1 playable.
            for (int i = 0; i < level; i++)
            {
                allMatches[selectedMatcheList].transform.GetChild(i).GetComponent<Button>().enabled = true;
                allMatches[selectedMatcheList].transform.GetChild(i).FindChild("Image").gameObject.GetComponent<Image>().color = Color.white;
                LockIMG lockIMG = allMatches[selectedMatcheList].transform.GetChild(i).FindChild("Image").GetComponent<LockIMG>();
                if (lockIMG != null && lockIMG.lockObject != null)
                {
                    allMatches[selectedMatcheList].transform.GetChild(i).FindChild("Image").GetComponent<LockIMG>().lockObject.SetActive(false);
                 }
            }
            
        }
    }

    public void MatchList_CloseButton()
    {
        allMatches[CurrentMatch].GetComponent<Animator>().SetBool("Show", false);
        // The panel is deactivated one second later, after the hide animation has had time to run.
        Invoke("TurnOffCurrentPanel", 1);
        BGImage.GetComponent<Animator>().SetBool("Show", false);
    }

    void TurnOffCurrentPanel()
    {
        allMatches[CurrentMatch].SetActive(false);
    }

    public void PlayMatchAgainst(int RoundOpponent)
    {
        // Converts the button's one-based value to a zero-based round, never below zero. Example:
        // 3 sets round 2 and passes 1 to UpdateFailedMatchData; 1 sets round 0 and passes -1.
        RoundOpponent = Mathf.Max(0, RoundOpponent - 1);
        GameManager.SetNextRound(RoundOpponent);
        AIcontroller.UpdateFailedMatchData(RoundOpponent - 1);

        SceneManager.LoadScene(GameSceneController.targetBriefSceneNameST);
    }

    public void HomeButtonPressed()
    {
        SceneManager.LoadScene(GameSceneController.mainMenuSceneNameST);
    }
}
