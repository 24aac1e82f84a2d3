/*
 * Plays each scene of the game through typed commands (click, key, down, move, up, hit, wait and
 * show) and then reads the resulting scene name, active objects, UI texts, physics state and
 * PlayerPrefs. Some tests prepare state first, such as WINKEY prefs, a chosen round or a preset
 * match statistic, and StartGameplay begins the gameplay scene on a fresh match. Calling Start
 * again inside one test does not clear the PlayerPrefs folder, so a second run sees what the first
 * saved, which the menu and loading tests rely on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuSceneTests : GameTest
{
    [Fact]
    public void PlayAsksNewPlayersToRegisterAndTakesSavedOnesToLoading()
    {
        Start(Scenes.Menu);
        Run("click PlayButton");
        Assert.True(Active("RegistrationPanel"));
        Run("click OkArrowButton");
        // With no details entered, OK must not move on to the tutorial choice or the tutorial.
        Assert.False(Active("PlayTutorialChoice") || Active("TutorialPanel"));

        // Once a name and a mobile number are saved, the restarted menu sends Play straight to the
        // loading scene.
        PlayerPrefs.SetString("playerName", "Rahim");
        PlayerPrefs.SetString("playerMobileNo", "01812345678");
        Start(Scenes.Menu);
        Run("click PlayButton");
        Assert.Equal(Scenes.Loading, Scene);
    }

    [Fact]
    public void CopiesOfKeptObjectsThatTheirScenesMakeAgainGoAndLeaveTheKeptOnes()
    {
        Start(Scenes.Menu);
        SocialController social = SocialController.instance;
        SocialPropertyManager properties = SocialPropertyManager.instance;
        // This GameDebugger exists before the copies below, so it is the one that must survive.
        GameDebugger debugger = new GameObject("GameDebugger").AddComponent<GameDebugger>();
        // A second SocialController object carrying both components copies what the scene itself
        // creates.
        GameObject again = new GameObject("SocialController");
        again.AddComponent<SocialController>();
        again.AddComponent<SocialPropertyManager>();
        new GameObject("GameDebugger").AddComponent<GameDebugger>();
        // The short wait lets the copies go; the originals and their instance fields must be what
        // remain.
        Run("wait 0.1");
        Assert.Same(social, Object.FindObjectsOfType<SocialController>().Single());
        Assert.Same(properties, SocialPropertyManager.instance);
        Assert.Same(debugger, Object.FindObjectsOfType<GameDebugger>().Single());
    }

    [Fact]
    public void KeyUClearsPrefsAndEscapeQuits()
    {
        PlayerPrefs.SetString("playerName", "Rahim");
        Start(Scenes.Menu);
        Run("key U");
        Assert.False(PlayerPrefs.HasKey("playerName"));
        // Escape only has to request quitting, which Host records in QuitRequested.
        Run("key Escape");
        Assert.True(Host.QuitRequested);
    }
}

public class LoadingSceneTests : GameTest
{
    [Fact]
    public void BarFillsThenFirstRunShowsTheTutorialAndLaterRunsTheChoice()
    {
        Start(Scenes.Loading);
        Image bar = Named<Image>("LoadingBar");
        Run("wait 1.5");
        // Partway through, the bar must be partly filled, neither empty nor full.
        Assert.InRange(bar.fillAmount, 0.01f, 0.99f);
        Assert.StartsWith("fact", Named<Image>("FactImage").sprite.name);
        // Console output goes to a StringWriter only around the show command and is restored right
        // after, so the capture holds just that dump.
        System.IO.TextWriter console = System.Console.Out, shown = new System.IO.StringWriter();
        System.Console.SetOut(shown);
        Run("show");
        System.Console.SetOut(console);
        // The dump lists each named UI object in angle brackets with its sprite, (none) when it
        // has none, and the bar's fill amount.
        Assert.Contains("<LoadingBar> (none) fill 0.", shown.ToString());
        Assert.Contains("<FactImage> fact", shown.ToString());
        // First run: once loading completes, the tutorial panel appears without the choice.
        Run("wait 12");
        Assert.True(Active("TutorialPanel"));
        Assert.False(Active("PlayTutorialChoice"));
        Run("click StartTutorialButton");
        Assert.Equal(Scenes.Tutorial, Scene);

        // The second run comes after the first run's tutorial start, so the choice panel is shown
        // instead and Play leads to the progression scene.
        Start(Scenes.Loading);
        Run("wait 13");
        Assert.True(Active("PlayTutorialChoice"));
        Run("click PlayButton");
        Assert.Equal(Scenes.Progression, Scene);
    }
}

public class ProgressionSceneTests : GameTest
{
    [Fact]
    public void UnlockedStadiumsShowAndTheirMatchListLocksLaterMatches()
    {
        for (int i = 1; i <= 5; i++) PlayerPrefs.SetString("Round" + i + "-WINKEY", "WON");
        // Round2 is index 1 in allRounds, so its saved score of 400 is expected there after the
        // scene has loaded.
        PlayerPrefs.SetInt("Round2-Score", 400);
        Start(Scenes.Progression);
        // The matches button stays hidden until a stadium is opened, which the wait below allows.
        Assert.False(Active("MatchesButton"));
        Run("wait 1.2");
        Assert.Equal(400, GameController.allRounds[1].thisRoundScore);
        // Five wins unlock Stadium2, whose image is plain white, while the still locked Stadium3
        // is tinted.
        Assert.Equal(Color.white, Named<RectTransform>("Stadium2").transform.Find("Stadium").GetComponent<Image>().color);
        Assert.NotEqual(Color.white, Named<RectTransform>("Stadium3").transform.Find("Stadium").GetComponent<Image>().color);
        Assert.True(Named<StadiumHighlight>("Stadium2").isHighLighted);
        Assert.True(Active("Ring"));

        Run("click MatchesButton");
        // Five wins open Match6 as the next match; Match7 stays disabled with its lock object
        // shown.
        Assert.True(Named<Button>("Match6").enabled);
        Assert.False(Named<Button>("Match7").enabled);
        Assert.True(Named<Button>("Match7").transform.Find("Image").GetComponent<LockIMG>().lockObject.activeSelf);
        Run("click Match6");
        Assert.Equal(Scenes.TargetBrief, Scene);
        // Clicking a match sets currentRound, so Match6 becomes Round6 on the briefing scene.
        Assert.Equal("Round6", GameController.currentRound.roundName);
    }

    [Fact]
    public void DragPansTheCameraAndClosesTheButtonPanelAndHomeGoesBack()
    {
        Start(Scenes.Progression);
        Run("wait 2");
        float x = Camera.main.transform.position.x;
        // Dragging right by 100 pixels must move the camera left by more than one unit and close
        // the button panel.
        Run("down 600 300", "move 650 300", "move 700 300", "up");
        Assert.True(Camera.main.transform.position.x < x - 1f);
        Assert.False(Active("MatchesButton"));
        Run("click HomeButton");
        Assert.Equal(Scenes.Menu, Scene);
    }
}

public class TargetBriefSceneTests : GameTest
{
    [Fact]
    public void BriefingShowsTheRoundAndPlayStartsTheMatch()
    {
        GameController.allRounds = Scenes.Rounds();
        // Round index 3 is the fourth round, whose briefing names its opponent and wickets target.
        GameController.currentRound = GameController.allRounds[3];
        Start(Scenes.TargetBrief);
        Run("wait 2");
        Assert.Equal("Australia 180/8" + System.Environment.NewLine + "Bangladesh is yet to bat.", Named<Text>("TopLine").text);
        Assert.StartsWith("Take 2 wickets", Named<Text>("BottomLine").text);
        Assert.Equal("flag-Australia", Named<Image>("OpponentImage").sprite.name);
        Assert.True(Active("VS") && Active("TargetPanel"));
        Run("click PlayButton");
        Assert.Equal(Scenes.Gameplay, Scene);
    }
}

public class GameplaySceneTests : GameTest
{
    [Fact]
    public void ABallIsAimedThrownInSlowMotionSwipedAndCounted()
    {
        StartGameplay(2);
        // Holding the touch at the centre for 5 seconds aims the ball; the throw script is then
        // running in 0.2 slow motion.
        Run("click OverTheWicketButton", "wait 1", "down 640 360", "wait 5");
        Assert.True(BallThrowByScript.instance.enabled);
        Assert.Equal(0.2f, Time.timeScale);
        Run("up", "wait 1");
        // Releasing brings the camera forward, below z 23.9.
        Assert.True(Camera.main.transform.position.z < 23.9f);
        // The swipe from low centre to upper right ends slow motion, sets the spin above 10 and
        // the speed to its full normalized value.
        Run("down 640 100", "move 900 400", "move 1100 650", "up");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameController.instance.spinAmountOnThisBall > 10f);
        Assert.Equal(1f, GameController.instance.speedAmountNormalized);
        Run("wait 8");
        Assert.Equal(1, GameController.ballOnThisRoundCount);
        // Once the ball settles it is counted, which the ball text shows as 0.1 overs.
        Assert.Equal("Overs 0.1/2", Named<Text>("BallText").text);
    }

    [Fact]
    public void TheSixthBallFinishesTheOver()
    {
        StartGameplay(2);
        // Five balls already bowled make this FinishTheBall call the sixth, which closes the over.
        GameController.ballOnThisRoundCount = 5;
        GameManager.instance.FinishTheBall();
        Assert.Equal("Over Finished!", Named<Text>("StatusText").text);
        Assert.Equal(1, GameController.overCountOnThisRound);
        GameController before = GameController.instance;
        Run("wait 1.5");
        // A different GameController instance after the wait shows the controller was replaced for
        // the next over, with no splash left showing.
        Assert.NotSame(before, GameController.instance);
        Assert.False(Active("AppearSplash") || Active("DisappearSplash"));
    }

    [Fact]
    public void HittingTheStumpsPastASwitchedOffPitchTakesAWicketAndTheStumpsFall()
    {
        StartGameplay(0);
        // The pitch collider is switched off before the pitch and stumps hits; the stumps hit must
        // still count as bowled out, with every stump part handed to physics and the Stumps object
        // gone.
        GameController.instance.pitchCollider.enabled = false;
        Run("hit Pitch", "hit Stumps");
        Assert.Equal(1, GameController.wicketLostCountOnThisRound);
        Assert.Equal("Bowled Out!!", Named<Text>("StatusText").text);
        Assert.All(StampControl.instance.stampParts, p => Assert.True(!p.isKinematic && p.useGravity));
        Assert.False(Active("Stumps"));
    }

    [Fact]
    public void AWideGivesOneRunAndDoesNotCountTheBall()
    {
        StartGameplay(0);
        Run("hit Wide");
        Assert.Equal(1, GameController.runCountOnThisRound);
        Assert.Equal(1, GameController.numOfWidesOnThisRound);
        Run("wait 1");
        // Finishing the ball by hand after the wide must still leave the ball count at 0.
        GameController.instance.InvokeFinishingThisBall(0f);
        Run("wait 0.1");
        Assert.Equal(0, GameController.ballOnThisRoundCount);
    }

    [Fact]
    public void PauseAtTheStartInTheFlightAndInTheBallsTimerThenResumeCarriesOn()
    {
        StartGameplay(2);
        Run("click PauseButton");
        Assert.True(PauseResumeController.IsGamePaused && Active("PausePanel"));
        Run("click ResumeButton");
        Assert.False(PauseResumeController.IsGamePaused || Active("PausePanel"));
        Assert.Equal(1f, Time.timeScale);

        // This sequence reaches the ball's timer in slow motion; pausing there sets time scale 0
        // and resuming restores 0.2, not 1.
        Run("click OverTheWicketButton", "wait 1", "down 640 360", "wait 5", "up", "down 100 360", "wait 2.5", "click PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Run("click ResumeButton");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.False(Active("PausePanel"));

        Run("move 400 450", "move 600 650", "up", "wait 1");
        Rigidbody ball = GameObject.FindGameObjectWithTag("ball").GetComponent<Rigidbody>();
        // The flight velocity is saved so the resume can be checked against it exactly.
        Vector3 velocity = ball.velocity;
        Assert.NotEqual(Vector3.zero, velocity);
        // Ten paused seconds must hold the ball still and count no ball; resume then gives back
        // the same velocity.
        Run("click PauseButton", "wait 10");
        Assert.Equal(Vector3.zero, ball.velocity);
        Assert.Equal(0, GameController.ballOnThisRoundCount);
        Run("click ResumeButton");
        Assert.Equal(velocity, ball.velocity);
        Run("wait 8");
        Assert.Equal(1, GameController.ballOnThisRoundCount);
    }

    [Fact]
    public void TwoWicketsWinTheFirstRoundSaveTheScoreAndLoadWinLose()
    {
        // With a mobile number stored, the win saves its score.
        PlayerPrefs.SetString("playerMobileNo", "01812345678");
        StartGameplay(0);
        Run("hit Stumps", "wait 3.5", "hit Stumps", "wait 3.5");
        Assert.Equal(MatchResult.Won, WinLooseController.thatMatchStat.result);
        Assert.Equal("WON", PlayerPrefs.GetString("Round1-WINKEY"));
        // The expected score works out as 4 + 40 + 20 + 150 = 214, which also becomes playerScore.
        Assert.Equal(2 * 2 + 10 * 4 + 2 * 10 + 150, PlayerPrefs.GetInt("Round1-Score"));
        Assert.Equal(214, PlayerPrefs.GetInt("playerScore"));
        Assert.Equal("yes", PlayerPrefs.GetString("scoreUp"));
        // Three more seconds after the second wicket move on to the win and lose scene.
        Run("wait 3");
        Assert.Equal(Scenes.WinLose, Scene);
    }
}

public class WinLoseSceneTests : GameTest
{
    [Fact]
    public void StatisticsShowThenTheLoseObjectReturnsToLoading()
    {
        // A preset lost match lets the scene be checked without playing one.
        WinLooseController.thatMatchStat = new MatchStatistics { result = MatchResult.Lost, totalRun = 12, totalBall = 6, winLooseStatus = "Bangladesh won by 0 runs!" };
        Start(Scenes.WinLose);
        Assert.Equal("You Lost!", Named<Text>("ResultText").text);
        Assert.Equal("12", Named<Text>("RunsText").text);
        // Lose is hidden at first and shown after 2.2 seconds without Win; 4.6 seconds later the
        // scene returns to loading.
        Assert.False(Active("Lose"));
        Run("wait 2.2");
        Assert.True(Active("Lose"));
        Assert.False(Active("Win"));
        Run("wait 4.6");
        Assert.Equal(Scenes.Loading, Scene);
    }

    [Fact]
    public void EachSpawnedEffectIsRemovedOnceItsParticlesDie()
    {
        Start(Scenes.WinLose);
        Run("wait 0.1");
        GameObject first = GameObject.Find("CFX_Firework");
        Assert.NotNull(first);
        Run("wait 2.2");
        // A destroyed Unity object compares equal to null through its overloaded == even while the
        // reference is kept, so this checks the firework was removed once its particles died.
        Assert.True(first == null);
    }
}

public class TutorialSceneTests : GameTest
{
    /// <summary>
    /// Picks the over-the-wicket side, holds and releases the touch, then swipes while the tutorial
    /// waits paused on the swipe panel; the swipe unpauses it and shows AllGoodPanel, and the
    /// ball's Rigidbody is returned.
    /// </summary>
    Rigidbody PlayToTheSwipe()
    {
        Run("click OverTheWicketButton");
        Assert.True(Active("TouchHoldPanel"));
        Run("down 640 360", "wait 5", "up", "wait 4");
        Assert.True(Active("SwipePanel"));
        Assert.True(TutorialPauseResumeController.IsGamePaused);
        Run("down 640 100", "move 900 400", "move 1100 650", "up");
        Assert.False(TutorialPauseResumeController.IsGamePaused);
        Assert.True(Active("AllGoodPanel"));
        return GameObject.Find("CricketBall").GetComponent<Rigidbody>();
    }

    [Fact]
    public void SideHoldSwipeShotThenRetryAndDone()
    {
        Start(Scenes.Tutorial);
        Rigidbody ball = PlayToTheSwipe();
        // This fixed swipe gives a spin between 16 and 18.
        Assert.InRange(TutorialGameController.instance.spinAmountOnThisBall, 16f, 18f);
        // Hitting shot trigger 3 and then the bat must turn the ball so its x velocity drops, and
        // the shot triggers are all removed.
        Run("hit Shot:3");
        Vector3 before = ball.velocity;
        Run("hit Bat");
        Assert.True(ball.velocity.x < before.x);
        Assert.Equal(0, GameObject.Find("ShotTriggers").transform.childCount);
        Run("wait 6");
        Assert.True(Active("RetryPanel"));
        // Retry returns to the side choice; after a second pass, Done leaves for the progression
        // scene.
        Run("click RetryButton");
        Assert.True(Active("SidePanel"));

        Run("wait 1");
        PlayToTheSwipe();
        Run("wait 6", "click DoneButton");
        Assert.Equal(Scenes.Progression, Scene);
    }
}

public class PresentationTests : GameTest
{
    [Fact]
    public void NewsTickerCyclesAndAlertsNearTheTarget()
    {
        StartGameplay(0);
        Text news = Named<Text>("News");
        // The first headline shows at the start, with the alert tween still off.
        Assert.StartsWith("Do not let them secure", news.text);
        Assert.False(Named<TweenColor>("NewsAlert").enabled);
        // The stadium fan's Rotate must have turned it away from identity within 7.5 seconds.
        Transform cloudless = Named<Rotate>("StadiumFan").transform;
        Run("wait 7.5");
        // After 7.5 seconds the ticker has moved on to the balls-left headline.
        Assert.StartsWith("Only 6 ball left", news.text);
        Assert.NotEqual(Quaternion.identity, cloudless.rotation);
        // Four balls bowled bring the round near its end, which switches on the alert's colour and
        // scale tweens.
        GameController.ballOnThisRoundCount = 4;
        Run("wait 0.1");
        Assert.True(Named<TweenColor>("NewsAlert").enabled && Named<TweenScale>("NewsAlert").enabled);
    }

    [Fact]
    public void TheLoadingSpinnerLoopsAndTheMenuPlayButtonPulses()
    {
        Start(Scenes.Loading);
        Transform spinner = Named<TweenRotate>("LoadingSpinner").transform;
        bool turned = false, looped = false;
        // The spinner is sampled every 0.1 seconds while active, at most 50 times; a reading above
        // 165 degrees followed by one under 10 shows it wrapped round and started again.
        for (int i = 0; i < 50 && spinner.gameObject.activeInHierarchy; i++)
        {
            Run("wait 0.1");
            turned |= spinner.localRotation.eulerAngles.z > 165f;
            looped |= turned && spinner.localRotation.eulerAngles.z < 10f;
        }
        Assert.True(looped);

        Start(Scenes.Menu);
        Transform play = Named<TweenScale>("PlayButton").transform;
        bool grown = false, shrunk = false;
        // The play button's scale is sampled for 3 seconds; growing past 1.12 and then falling
        // below 1.08 shows the pulse.
        for (int i = 0; i < 30; i++)
        {
            Run("wait 0.1");
            grown |= play.localScale.x > 1.12f;
            shrunk |= grown && play.localScale.x < 1.08f;
        }
        Assert.True(shrunk);
    }
}

