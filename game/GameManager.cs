/*
 * Applies the outcome of each delivery to the static counters on GameController, then decides
 * whether the current round has ended and, if so, whether it was won. AddRun and DropWicket update
 * the tallies and show status text. FinishTheBall counts the ball and picks the end and win checks
 * that match the round's win condition. On a finished round it scores the match, stores progress
 * in PlayerPrefs under "<roundName>-WINKEY" and loads the win/lose scene; otherwise it reloads
 * gameplay. GetUnlockedLevelNumber and GetRoundToPlay read that stored progress back, and pause
 * and quit send it to analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so it points at whichever GameManager woke last.
	/// </summary>
	public static GameManager instance = null;

	public static int winCounter;

	public static int looseCounter;

	public GameObject[] allBatColliders;



	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		if (GoogleAnalyticsV4.instance != null) {
			GoogleAnalyticsV4.instance.LogScreen (SceneManager.GetActiveScene ().name);
		}
	}

	/// <summary>
	/// Adds runNum to both the match and the round total for any value. Status text is shown only
	/// for 1, 2, 4 and 6, so a 3 is counted silently. wideFlag only matters when runNum is 1.
	/// </summary>
	public void AddRun(int runNum, bool wideFlag)
	{
		GameController.runCount += runNum;
		GameController.runCountOnThisRound += runNum;
		if (runNum == 1) {
			if (wideFlag) {
				UIcontroller.instance.StartStatusUISequences ("Wide ball!" + System.Environment.NewLine + "1 Run!", 1.2f, null);
				GameController.numOfWidesOnThisRound++;
			} else {
				UIcontroller.instance.StartStatusUISequences ("1 Run!", 1.2f, null);
			}

		} else if (runNum == 2) {
			UIcontroller.instance.StartStatusUISequences ("2 Run!", 1.2f, null);
		} else if (runNum == 4) {
			AudioController.instance.PlayCheerSound ();
			UIcontroller.instance.StartStatusUISequences ("4 Run!", 1.2f, null);
			GameController.numOfFoursOnThisRound++;
		} else if (runNum == 6) {
			AudioController.instance.PlayCheerSound ();
			UIcontroller.instance.StartStatusUISequences ("6 Run!", 1.2f, null);
			GameController.numOfSixsOnThisRound++;
		}
	}

	public void DropWicket()
	{
		GameController.wicketLostCount++;
		GameController.wicketLostCountOnThisRound++;
		// Both wicket counts are clamped to 0..9, so a tenth wicket still reads 9.
		GameController.wicketLostCount = Mathf.Clamp(GameController.wicketLostCount, 0, 9);
		GameController.wicketLostCountOnThisRound = Mathf.Clamp(GameController.wicketLostCountOnThisRound, 0, 9);
		UIcontroller.instance.StartStatusUISequences("Bowled Out!!", 1.2f, null);
		GameController.instance.batsmanAnim.SetTrigger("Out");
		GameController.instance.wicketDroppedOnThisBall = true;
		// Schedules the end of this ball 3 seconds out, leaving time for the "Out" animation.
		GameController.instance.InvokeFinishingThisBall(3.0f);
		GameController.elevateAIdueToLastBallWicketDrop = true;
		Handheld.Vibrate();
		// Random.Range with ints excludes the upper bound, so this yields only 0 or 1, an even
		// pick of the next batsman's hand.
		int randomNum = Random.Range(0, 2);
		if (randomNum == 0)//0 = lefty,  1 = righty
		{
			GameController.batsmanType = BatsmanType.lefty;
		}
		else
		{
			GameController.batsmanType = BatsmanType.righty;
		}
	}

	public void FinishTheBall()
	{
		// The ball is counted only when no pitch bounce was recorded and it was not a wide. Overs
		// use integer division, so 13 balls give 2 overs.
		if (CricketBallBounceControl.instance.numberOfBallDropOnPitchByPhysx == 0 && !GameController.instance.wideDone)
		{
			GameController.ballCount++;
			GameController.ballOnThisRoundCount++;
			GameController.totalOverCount = GameController.ballCount / 6;
			GameController.overCountOnThisRound = GameController.ballOnThisRoundCount / 6;
		}

		bool isRoundFinished = false;
		// dropWicket rounds use checks that ignore runs entirely.
		if (GameController.currentRound.winCondition == WinningCondition.dropWicket)
		{
			RoundFinishedFlagCalc_DropWicket(ref isRoundFinished);
		}
		else
		{
			RoundFinishedFlagCalc(ref isRoundFinished);
		}

		if (isRoundFinished)
		{
			// Round number is 1-based, or 0 if the current round is not in allRounds, and is worth
			// 150 points below.
			GameController.totalRoundPlayed = GetCurrentRoundNumber();
			bool hasWon = false;
			if (GameController.currentRound.winCondition == WinningCondition.dropWicket)
			{
				DetermineWinLooseCalc_DropWicket(ref hasWon);
			}
			else
			{
				DetermineWinLooseCalc(ref hasWon);
			}
			WinLooseController.thatMatchStat = new MatchStatistics();
			if (hasWon)
			{
				WinLooseController.thatMatchStat.result = MatchResult.Won;
				AIcontroller.ResetFailCount();
			}
			else
			{
				WinLooseController.thatMatchStat.result = MatchResult.Lost;
				AIcontroller.RaiseFailCount();
			}

			string mobileNum = PlayerPrefs.GetString("playerMobileNo", string.Empty);
			int currentScoreThisMatch = 0;
			// Absolute difference, so overshooting the limit still gives a positive count: limit
			// 12, played 9 or 15, both give 3.
			int remainedBall = System.Math.Abs(GameController.currentRound.ball - GameController.ballOnThisRoundCount);
			// Taken from the match-wide wicketLostCount, not the per-round count.
			int remainedWicket = GameController.wicketLostCount;
			// Clamped to 0..target: target 30 with 24 scored gives 6, with 35 scored gives 0.
			int remainedRun = Mathf.Clamp((GameController.currentRound.run - GameController.runCountOnThisRound), 0, GameController.currentRound.run);
			if (GameController.currentRound.winCondition == WinningCondition.runWicketBallAllSatisfy)//bowling style, 2 points eack ball, 4 points each run, 10 points each wicket 
			{
				// Example: 10 balls, 6 runs short, 2 wickets, round 3 gives 20 + 24 + 20 + 450 =
				// 514.
				currentScoreThisMatch = (GameController.ballOnThisRoundCount * 2) + (remainedRun * 4) + (remainedWicket * 10) + (GameController.totalRoundPlayed * 150);
			}
			else//batting round, 4 points each ball, 10 points each wicket
			{
				// Example: 3 balls left, 1 wicket, round 2 gives 12 + 10 + 300 = 322.
				currentScoreThisMatch = (remainedBall * 4) + (remainedWicket * 10) + (GameController.totalRoundPlayed * 150);
			}
			// Scores are saved only for a won round when a non-empty "playerMobileNo" is stored;
			// in every other case scoreUp is set to "no".
			if (mobileNum != null && mobileNum != string.Empty && hasWon)
			{
				string scoreForThisRoundKey = GameController.currentRound.roundName + "-Score";
				int scorePrev = PlayerPrefs.GetInt(scoreForThisRoundKey, 0);
				// The stored per-round best and the in-memory thisRoundScore change only when the
				// new score is higher.
				if (scorePrev < currentScoreThisMatch)
				{
					PlayerPrefs.SetInt(scoreForThisRoundKey, currentScoreThisMatch);
					GameController.currentRound.thisRoundScore = currentScoreThisMatch;
				}

				// The total is summed over all rounds' in-memory scores and saved only when it
				// beats the stored "playerScore". If it does not, scoreUp keeps whatever value it
				// already had.
				int sum = 0;
				//add score for all game rounds
				foreach (Round r in GameController.allRounds)
				{
					sum += r.thisRoundScore;
				}

				int scorePrevTotal = PlayerPrefs.GetInt("playerScore", 0);
				if (scorePrevTotal < sum)
				{
					GameController.score = sum;
					PlayerPrefs.SetString("scoreUp", "yes");
					PlayerPrefs.SetInt("playerScore", GameController.score);
				}
			}
			else
			{
				PlayerPrefs.SetString("scoreUp", "no");
			}

			WinLooseController.thatMatchStat.scoreObtainedInThatMatch = currentScoreThisMatch;
			WinLooseController.thatMatchStat.totalBall = GameController.ballOnThisRoundCount;
			WinLooseController.thatMatchStat.totalRun = GameController.runCountOnThisRound;
			WinLooseController.thatMatchStat.totalWicket = GameController.wicketLostCountOnThisRound;
			WinLooseController.thatMatchStat.winConditionOfThatMatch = GameController.currentRound.winCondition;
			WinLooseController.thatMatchStat.totalNumberOfFours = GameController.numOfFoursOnThisRound;
			WinLooseController.thatMatchStat.totalNumberOfSixs = GameController.numOfSixsOnThisRound;
			WinLooseController.thatMatchStat.totalNumberofWide = GameController.numOfWidesOnThisRound;
			// Any remaining balls are appended only when there are more than 2. For a dropWicket
			// round with wickets remaining, the whole text is replaced below.
			WinLooseController.thatMatchStat.winLooseStatus = "Bangladesh won by " + remainedRun + " runs!";
			if (remainedBall  > 2)
			{
				WinLooseController.thatMatchStat.winLooseStatus += System.Environment.NewLine + remainedBall + " balls remained.";
			}
			if (GameController.currentRound.winCondition == WinningCondition.dropWicket && remainedWicket > 0)
			{
				string wicketString = string.Empty;
				if (remainedWicket == 1)
				{
					wicketString = "wicket";
				}
				else
				{
					wicketString = "wickets";
				}
				// Example: 1 remaining wicket gives "1 wicket knocked out!"; 3 gives "3 wickets
				// knocked out!".
				WinLooseController.thatMatchStat.winLooseStatus = remainedWicket + " " + wicketString + " knocked out!";
			}

			//here set if won to pref , so that other rounds become unlocked
			if (hasWon)
			{
				PlayerPrefs.SetString(GameController.currentRound.roundName + "-WINKEY", "WON");
			}
			else
			{
				// A loss never overwrites an earlier "WON", so a round that was once won stays
				// unlocked.
				if (PlayerPrefs.GetString(GameController.currentRound.roundName + "-WINKEY", string.Empty) != "WON")
				{
					PlayerPrefs.SetString(GameController.currentRound.roundName + "-WINKEY", "LOST");
				}
			}
			GameController.sceneMode = GameSceneMode.matchStart;
			GameController.instance.appearSplash.SetActive(true);
			// Invoke looks the method up by its name string, so renaming LoadWinLooseScene
			// silently stops the scene change.
			Invoke("LoadWinLooseScene", 2.5f);
		}
		else
		{
			GameController.sceneMode = GameSceneMode.EveryOtherNormalBall;
			// The ball number counts from the round's initialBall. Example: initialBall 2 plus 4
			// balls played gives 6, which ends an over, so the status plays first and
			// OnFinishOverAnimationUI reloads gameplay afterwards.
			int remainedBall = GameController.currentRound.initialBall + GameController.ballOnThisRoundCount;
			if (remainedBall != 0 && remainedBall % 6 == 0)
			{
				UIcontroller.instance.StartStatusUISequences("Over Finished!", 1.2f, OnFinishOverAnimationUI);
			}
			else
			{
				SceneManager.LoadScene(GameSceneController.gameplaySceneNameST);
			}
		}
		// Runs on both branches, after the scene load has been requested.
		UIcontroller.instance.UpdateMatchStatisticsUI();
	}

	void LoadWinLooseScene()
	{
		SceneManager.LoadScene(GameSceneController.winLooseSceneNameST);
	}

	void OnFinishOverAnimationUI()
	{
		SceneManager.LoadScene(GameSceneController.gameplaySceneNameST);
	}

	/// <summary>
	/// Checks time, then balls, then wickets, then runs, and stops at the first that is met. The
	/// flag is only ever set to true, so the caller must pass it in false.
	/// </summary>
	void RoundFinishedFlagCalc(ref bool isFinishedArg)
	{
		if (GameController.currentRound.timed && GameController.elapsedTimeInThisRound > GameController.currentRound.time)
		{
			isFinishedArg = true;
			return;
		}

		if (GameController.ballOnThisRoundCount >= GameController.currentRound.ball)
		{
			isFinishedArg = true;
			return;
		}

		if (GameController.wicketLostCountOnThisRound >= GameController.currentRound.wicket)
		{
			isFinishedArg = true;
			return;
		}

		if (GameController.runCountOnThisRound >= GameController.currentRound.run)
		{
			isFinishedArg = true;
			return;
		}
	}

	/// <summary>
	/// While within the time limit and with balls still left, the round counts as a win if every
	/// wicket fell or the runs stayed under target. An untimed round also wins once the ball limit
	/// is exceeded. Example: untimed, 12 balls and target 30, ending at 12 balls with 25 runs is a
	/// win, but with 30 runs it is a loss.
	/// </summary>
	void DetermineWinLooseCalc(ref bool hasWonFlag)
	{
		if (GameController.currentRound.timed)
		{
			if (GameController.elapsedTimeInThisRound < GameController.currentRound.time && GameController.ballOnThisRoundCount < GameController.currentRound.ball)
			{
				if (GameController.wicketLostCountOnThisRound >= GameController.currentRound.wicket)
				{
					hasWonFlag = true;
					return;
				}

				if (GameController.runCountOnThisRound < GameController.currentRound.run)
				{
					hasWonFlag = true;
					return;
				}
			}
		}
		else
		{
			if (GameController.ballOnThisRoundCount <= GameController.currentRound.ball)
			{
				if (GameController.wicketLostCountOnThisRound >= GameController.currentRound.wicket)
				{
					hasWonFlag = true;
					return;
				}

				if (GameController.runCountOnThisRound < GameController.currentRound.run)
				{
					hasWonFlag = true;
					return;
				}
			}
			else
			{
				hasWonFlag = true;//without time, if ball reached max && did not Lost, then won automatically.
				return;
			}
		}

	}


	/// <summary>
	/// Same checks as RoundFinishedFlagCalc without the run target; it also only ever sets true.
	/// </summary>
	void RoundFinishedFlagCalc_DropWicket(ref bool isFinishedArg)
	{
		if (GameController.currentRound.timed && GameController.elapsedTimeInThisRound > GameController.currentRound.time)
		{
			isFinishedArg = true;
			return;
		}

		if (GameController.ballOnThisRoundCount >= GameController.currentRound.ball)
		{
			isFinishedArg = true;
			return;
		}

		if (GameController.wicketLostCountOnThisRound >= GameController.currentRound.wicket)
		{
			isFinishedArg = true;
			return;
		}
	}

	/// <summary>
	/// Taking every wicket within the limits is the only way to win here; in every other case the
	/// flag stays false.
	/// </summary>
	void DetermineWinLooseCalc_DropWicket(ref bool hasWonFlag)
	{
		if (GameController.currentRound.timed)
		{
			if (GameController.elapsedTimeInThisRound < GameController.currentRound.time && GameController.ballOnThisRoundCount < GameController.currentRound.ball)
			{
				if (GameController.wicketLostCountOnThisRound >= GameController.currentRound.wicket)
				{
					hasWonFlag = true;
					return;
				}
			}
		}
		else
		{
			if (GameController.ballOnThisRoundCount <= GameController.currentRound.ball)
			{
				if (GameController.wicketLostCountOnThisRound >= GameController.currentRound.wicket)
				{
					hasWonFlag = true;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Matches by roundName and takes the first hit, so duplicate names resolve to the earlier
	/// round.
	/// </summary>
	public static int GetCurrentRoundNumber()
	{
		int roundNum = 0;
		for (int i = 0; i < GameController.allRounds.Count; i++)
		{
			if (GameController.currentRound.roundName == GameController.allRounds[i].roundName)
			{
				roundNum = (i + 1);
				break;
			}
		}
		return roundNum;
	}

	/// <summary>
	/// Counts the won rounds from the start of the list until the first one not won, plus one. WON,
	/// WON, LOST, WON gives 3, because the later win is never reached.
	/// </summary>
	public static int GetUnlockedLevelNumber()
	{
		int unlockedLevel = 1;
		for (int i = 0; i < GameController.allRounds.Count; i++)
		{
			if (PlayerPrefs.GetString(GameController.allRounds[i].roundName + "-WINKEY", string.Empty) == "WON")
			{
				unlockedLevel++;
			}
			else
			{
				break;
			}
		}

		return unlockedLevel;
	}

	/// <summary>
	/// Returns the first not-won round in list order.
	/// </summary>
	public static Round GetRoundToPlay()
	{
		Round picked = null;
		List<Round> notWonRounds = new List<Round>();
		for (int i = 0; i < GameController.allRounds.Count; i++)
		{
			if (PlayerPrefs.GetString(GameController.allRounds[i].roundName + "-WINKEY", string.Empty) != "WON")
			{
				notWonRounds.Add(GameController.allRounds[i]);
			}
		}

		int currentRoundNum = GetCurrentRoundNumber();
		currentRoundNum = currentRoundNum - 1;//getting index
		int nextRound = currentRoundNum + 1;
		// Wraps past the end. With 5 rounds and round 5 current, index 4 goes to next 5, which
		// wraps to 0. If the current round is not found, the index is -1 and next is 0.
		if (nextRound > GameController.allRounds.Count - 1)
		{
			nextRound = 0;//index 0.
		}

		if (notWonRounds.Count < 1)
		{
			//all rounds won, so take the next round, or the first one after the last.
			picked = GameController.allRounds[nextRound];
		}
		else
		{
			picked = notWonRounds[0];
		}

		return picked;
	}

	/// <summary>
	/// selectedRound is a zero-based index into allRounds.
	/// </summary>
	public static void SetNextRound(int selectedRound)
	{
		GameController.currentRound = GameController.allRounds[selectedRound];
	}

	/// <summary>
	/// On quit, reports the current and unlocked levels to Google Analytics, disposes it, then
	/// sends the same pair as a Unity Analytics "gameOver" event.
	/// </summary>
	private void OnApplicationQuit()
	{
		if (GoogleAnalyticsV4.instance != null)
		{
			GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GetCurrentRoundNumber());
			GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GetUnlockedLevelNumber());
			GoogleAnalyticsV4.instance.Dispose();
		}

		string eventName = "gameOver";
		Dictionary<string, object> dictionary = new Dictionary<string, object>
		{
			{"Current Level", GetCurrentRoundNumber()},
			{"Unlocked Level", GetUnlockedLevelNumber()}
		};
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, dictionary);
	}

	/// <summary>
	/// Sends the same reports as quit but keeps Google Analytics alive for later use.
	/// </summary>
	void OnApplicationPause()
	{
		if (GoogleAnalyticsV4.instance != null)
		{
			GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GetCurrentRoundNumber());
			GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GetUnlockedLevelNumber());
		}


		string eventName = "gameOver";
		Dictionary<string, object> dictionary = new Dictionary<string, object>
		{
			{"Current Level", GetCurrentRoundNumber()},
			{"Unlocked Level", GetUnlockedLevelNumber()}
		};
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, dictionary);
	}
}
