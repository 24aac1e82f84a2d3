using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the statistics of the match just played; once they have animated in, the win or lose object
/// takes the player back to the loading scene.
/// </summary>
public class WinLooseController : MonoBehaviour
{
    public static MatchStatistics thatMatchStat = new MatchStatistics();

    public Text txt_result, txt_status, txt_runs, txt_balls, txt_wickets, txt_fours, txt_sixes, txt_wides, txt_score;
    public GameObject winObject, looseObject;

    void Start()
    {
        txt_result.text = thatMatchStat.result == MatchResult.Won ? "You Won!" : "You Lost!";
        txt_status.text = thatMatchStat.winLooseStatus;
        txt_runs.text = thatMatchStat.totalRun.ToString();
        txt_balls.text = thatMatchStat.totalBall.ToString();
        txt_wickets.text = thatMatchStat.totalWicket.ToString();
        txt_fours.text = thatMatchStat.totalNumberOfFours.ToString();
        txt_sixes.text = thatMatchStat.totalNumberOfSixs.ToString();
        txt_wides.text = thatMatchStat.totalNumberofWide.ToString();
        txt_score.text = thatMatchStat.scoreObtainedInThatMatch.ToString();
    }

    public void OnAllAnimationsFinish()
    {
        if (thatMatchStat.result == MatchResult.Won)
        {
            winObject.SetActive(true);
        }
        else
        {
            looseObject.SetActive(true);
        }
    }
}
