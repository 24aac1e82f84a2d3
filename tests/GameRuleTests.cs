/*
 * Checks the ball-counting and round-ending rules of GameManager and GameController, the fail
 * count of AIcontroller, and the unlock rules, by forcing the static match counters and calling
 * FinishTheBall directly or by writing WINKEY entries to PlayerPrefs. LastBall restarts gameplay
 * for each state and clears WinLooseController.thatMatchStat first, so a non-null result means
 * that ball ended the round. The unlock tests read the saved wins through GameManager or through
 * the progression scene's stadium highlight and match buttons.
 */
using UnityEngine;
using Xunit;

public class GameRuleTests : GameTest
{
    /// <summary>Plays the last ball of a state: the counts before it, then FinishTheBall; null when the round goes on.</summary>
    MatchStatistics LastBall(int round, int ballsBefore, int wickets, int runs, float elapsed = 0f, bool timed = false)
    {
        StartGameplay(round);
        // Each call sets a 30 second limit and whether the round is timed; only the timed call
        // passes an elapsed time beyond it.
        GameController.currentRound.timed = timed;
        GameController.currentRound.time = 30f;
        GameController.elapsedTimeInThisRound = elapsed;
        GameController.ballOnThisRoundCount = ballsBefore;
        GameController.wicketLostCountOnThisRound = GameController.wicketLostCount = wickets;
        GameController.runCountOnThisRound = runs;
        WinLooseController.thatMatchStat = null;
        GameManager.instance.FinishTheBall();
        return WinLooseController.thatMatchStat;
    }

    [Fact]
    public void SpinLerpSpreadsTheValuesOverTheWholeInterpolatorRange()
    {
        // The arguments 0, 1, 0, 10 and 0.5 are expected to give 5, the midpoint of 0 and 10.
        Assert.Equal(5f, CricketExtensions.LerpSWT(0f, 1f, 0f, 10f, 0.5f));
    }

    [Fact]
    public void OnlyABallWithoutABounceOrAWideIsCountedAndOversAreWhole()
    {
        StartGameplay(2);
        // With ballCount at 11, the single ball that is counted makes twelve, which totalOverCount
        // is expected to read as 2 whole overs.
        GameController.ballCount = 11;
        // A ball that dropped on the pitch through physics is the first that must not be counted;
        // the wide after it is the second.
        CricketBallBounceControl.instance.numberOfBallDropOnPitchByPhysx = 1;
        GameManager.instance.FinishTheBall();
        CricketBallBounceControl.instance.numberOfBallDropOnPitchByPhysx = 0;
        GameController.instance.wideDone = true;
        GameManager.instance.FinishTheBall();
        Assert.Equal(0, GameController.ballOnThisRoundCount);
        GameController.instance.wideDone = false;
        GameManager.instance.FinishTheBall();
        Assert.Equal(1, GameController.ballOnThisRoundCount);
        Assert.Equal(2, GameController.totalOverCount);
    }

    [Theory]
    [InlineData(0, 2, 0, 10, MatchResult.Lost)]   // batting target reached
    [InlineData(0, 2, 2, 3, MatchResult.Won)]     // wickets taken
    [InlineData(0, 5, 1, 5, MatchResult.Won)]     // balls used up below the target
    [InlineData(3, 5, 1, 0, MatchResult.Lost)]    // drop-wicket: balls used up
    [InlineData(3, 1, 2, 0, MatchResult.Won)]     // drop-wicket: wickets taken
    public void EachWinConditionEndsTheRoundWithItsResult(int round, int ballsBefore, int wickets, int runs, MatchResult result)
    {
        MatchStatistics stat = LastBall(round, ballsBefore, wickets, runs);
        Assert.Equal(result, stat.result);
        Assert.Equal(GameSceneMode.matchStart, GameController.sceneMode);
    }

    [Fact]
    public void RunsAloneDoNotEndADropWicketRoundButTimeEndsATimedOne()
    {
        // Twenty runs with no wicket on the drop-wicket round leave it running, so no stat exists
        // and the scene moves on to the next normal ball; on a timed round, 31 seconds against the
        // 30 second limit ends it as a loss even with no runs.
        Assert.Null(LastBall(3, 1, 0, 20));
        Assert.Equal(GameSceneMode.EveryOtherNormalBall, GameController.sceneMode);
        Assert.Equal(MatchResult.Lost, LastBall(0, 1, 0, 0, 31f, true).result);
    }

    [Fact]
    public void ALossKeepsAnEarlierWinAndOnlyABetterScoreIsSaved()
    {
        // A stored mobile number is what lets a win save its score, as the next test shows without
        // one.
        PlayerPrefs.SetString("playerMobileNo", "01812345678");
        PlayerPrefs.SetString("Round1-WINKEY", "WON");
        PlayerPrefs.SetInt("Round1-Score", 900);
        LastBall(0, 2, 0, 10);
        Assert.Equal("WON", PlayerPrefs.GetString("Round1-WINKEY"));
        Assert.Equal("no", PlayerPrefs.GetString("scoreUp"));
        // Two wickets win round 1 with no runs, and the score that gives is below the stored 900,
        // so 900 is kept.
        LastBall(0, 2, 2, 0);
        Assert.Equal(900, PlayerPrefs.GetInt("Round1-Score"));
        // Round index 1 is saved under the Round2 keys, since round names count from 1.
        LastBall(1, 2, 0, 12);
        Assert.Equal("LOST", PlayerPrefs.GetString("Round2-WINKEY"));
    }

    [Fact]
    public void AWinWithoutAStoredMobileSavesNoScore()
    {
        LastBall(0, 2, 2, 0);
        Assert.Equal("WON", PlayerPrefs.GetString("Round1-WINKEY"));
        Assert.False(PlayerPrefs.HasKey("Round1-Score"));
        Assert.Equal("no", PlayerPrefs.GetString("scoreUp"));
    }

    [Fact]
    public void LossesOnOneMatchRaiseTheFailCountUntilAWinOrAnotherMatch()
    {
        // The first call fixes which match the fail count follows and ResetFailCount zeroes it.
        // Two losses on match 0 count to 2, a win zeroes it, and after one more loss a report for
        // match 5 starts the count again at 0.
        AIcontroller.UpdateFailedMatchData(0);
        AIcontroller.ResetFailCount();
        LastBall(0, 2, 0, 10);
        LastBall(0, 2, 0, 10);
        AIcontroller.UpdateFailedMatchData(0);
        Assert.Equal(2, AIcontroller.failCount);
        LastBall(0, 2, 2, 0);
        Assert.Equal(0, AIcontroller.failCount);
        LastBall(0, 2, 0, 10);
        AIcontroller.UpdateFailedMatchData(5);
        Assert.Equal(0, AIcontroller.failCount);
    }

    [Fact]
    public void UnlockingCountsWinsInARowAndNextRoundIsTheFirstNotWon()
    {
        GameController.allRounds = Scenes.Rounds();
        PlayerPrefs.SetString("Round1-WINKEY", "WON");
        PlayerPrefs.SetString("Round2-WINKEY", "LOST");
        PlayerPrefs.SetString("Round3-WINKEY", "WON");
        // The run of wins stops at Round2, which was lost, so the count is 2 and Round3's win adds
        // nothing; Round2 is also the first round not won.
        Assert.Equal(2, GameManager.GetUnlockedLevelNumber());
        Assert.Equal("Round2", GameManager.GetRoundToPlay().roundName);
    }

    [Theory]
    [InlineData(3, "Stadium1", "Match4", null)]
    [InlineData(4, "Stadium2", "Match5", "Match6")]
    [InlineData(7, "Stadium2", "Match8", null)]
    [InlineData(28, "Stadium7", "Match28", null)]
    public void WinsUnlockStadiumsAndMatchesFourAtATime(int wins, string stadium, string lastPlayable, string firstLocked)
    {
        // Worked numbers from the data, four matches to a stadium: 3 wins keep Stadium1 and open
        // Match4, 4 wins move to Stadium2 with Match5 open and Match6 locked, 7 wins open Match8,
        // and 28 wins reach Stadium7 with Match28 playable.
        for (int i = 1; i <= wins; i++) PlayerPrefs.SetString("Round" + i + "-WINKEY", "WON");
        Start(Scenes.Progression);
        // The wait lets the progression scene apply the saved wins before the highlight is
        // checked.
        Run("wait 1.2");
        Assert.True(Named<StadiumHighlight>(stadium).isHighLighted);
        Run("click MatchesButton");
        Assert.True(Named<UnityEngine.UI.Button>(lastPlayable).enabled);
        if (firstLocked != null) Assert.False(Named<UnityEngine.UI.Button>(firstLocked).enabled);
    }
}
