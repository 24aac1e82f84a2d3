/*
 * Sets up the stadium progression screen. Awake publishes the singleton used by the camera and
 * highlight scripts. Start collects the stadium objects, works out the highest unlocked stadium
 * from the unlocked level, lights that many stadiums and passes the values to MatchesController.
 * One second later the highest one is selected and ringed.
 */
using UnityEngine;

public class ProgressionManager : MonoBehaviour {

    public static ProgressionManager instance;
    public MatchesController matchController;
    public Transform StadiumObject;
    public GameObject[] AllStadiums;
    public Color HiddenColor;
    public CameraPosition camPos;
    public StadiumHightlightController highlightController;
    private int MatchNumber;
    private int CurrentMatch;
    
	void Awake ()
    {
        instance = this;
	}

    // Use this for initialization
    void Start ()
    {
        int unlockedLevel = GameManager.GetUnlockedLevelNumber();
        // AllStadiums is filled only here, in Start, so code that indexes it must run afterwards.
        AllStadiums = new GameObject[StadiumObject.childCount];
        for (int i = 0; i < StadiumObject.childCount; i++)
        {
            AllStadiums[i] = StadiumObject.GetChild(i).gameObject;
        }

        int stadiumNum = 0;
        if (unlockedLevel % 4 == 0)
        {
            stadiumNum = (unlockedLevel / 4);
        }
        else
        {
            // The stadium count is the unlocked level divided by four, rounded up, and then made
            // zero-based. Example: level 5 gives 2, which becomes index 1; level 8 gives index 1;
            // level 9 gives index 2.
            stadiumNum = (unlockedLevel / 4) + 1;
        }

        //set maximum unlocked stadium 
        stadiumNum--;
        
        int cappedStadiumNum = stadiumNum;
        if(cappedStadiumNum >= 6)
        {
            // Only the lighting is capped at index 6, which needs at least seven stadium children.
            // MatchesController still gets the uncapped value.
            cappedStadiumNum = 6;
        }

        SetStadiumNumber(cappedStadiumNum);
        matchController.SetRoundValue(unlockedLevel, stadiumNum);
    }
    

    public void SetStadiumNumber(int matchNum)
    {
        MatchNumber = matchNum;
        CurrentMatch = matchNum;

        // The loop is inclusive, so stadiums 0 to matchNum are all lit and marked activated.
        for (int i = 0; i <= matchNum; i++)
        {
            AllStadiums[i].transform.FindChild("Stadium").GetComponent<UnityEngine.UI.Image>().color = Color.white;
            AllStadiums[i].GetComponent<StadiumHighlight>().isActivated = true;
        }
        
        // Delayed by a second before the camera glides to the stadium and highlights it.
        Invoke("SetMatch", 1);
    }

    void SetMatch()
    {
        highlightController.SetStadium(CurrentMatch);
        AllStadiums[CurrentMatch].GetComponent<StadiumHighlight>().ShowRing();
    }
}
