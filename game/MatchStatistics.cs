using UnityEngine;

/// <summary>
/// Match statistics.
/// Statistics for match is stored in MatchStats instance which is raw struct.
/// </summary>
[System.Serializable]
public class MatchStatistics
{
	/* Total ball used in match 
	 * Bowl till total ball increase.
	 */
	public int totalBall;

	/* Total Runs scored.
	 * Run in one ball is 0,4 or 6
	 */
	public int totalRun;

	/* Total Wicket taken.
	 * Number of Player downed(out)
	 */
	public int totalWicket;

	/* How many boundaries in this match
	 */
	public int totalNumberOfFours;

	/* How many six in this match
	 */
	public int totalNumberOfSixs;

	// wide 
	public int totalNumberofWide;

	// final score
	public int scoreObtainedInThatMatch;
	
	#region WIN_CONDTIONS 
	// 1 Ball affecting total run
	// 2 Ball affecting wicket
	// 3 Win coditions
	public WinningCondition winConditionOfThatMatch;
	#endregion

	// result
	public MatchResult result;
	
	// Win Line Loose line notice
	public string winLooseStatus;


	/*
	 * Constructor
	 * These values are reset at start of each game to default values.
	 */
	public MatchStatistics()
	{
		// zero Ball, Zero score, 0 wickte
		totalBall = totalRun = totalWicket = totalNumberOfFours = totalNumberOfSixs = totalNumberofWide = scoreObtainedInThatMatch = 0;

		// Winner
		result = MatchResult.Won;

		// With these defaults an untouched record reads as a won match with zero score.
		winConditionOfThatMatch = WinningCondition.runWicketBallAllSatisfy;

		// Empty rather than null, so string operations on it work before a result is written.
		winLooseStatus = string.Empty;
	}
} // ! Class
