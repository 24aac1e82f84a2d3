/*
 * Drives each delivery in the game scene and keeps the match tallies in static fields, so counts,
 * the current round and elapsed times outlive any reload of the scene. Start resets state at the
 * depth set by sceneMode: a full game, one match or one ball. BallStart then picks the batting AI
 * for the ball and enables drop-point selection and the bowling-side buttons. Update runs the
 * end-of-ball timer set by InvokeFinishingThisBall, calls GameManager.FinishTheBall when it
 * expires, and adds up elapsed time while recordTime is on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{

    #region Fields 

    #region Public Static
    public static GameController instance;

    public static bool recordTime = false;

    /// <summary>
    /// Read by the next BallStart, which raises the batting AI one level for that ball and then
    /// clears it.
    /// </summary>
    public static bool elevateAIdueToLastBallWicketDrop = false;

    public static int runOnThisBall = 0;

    public static int score = 0;
    public static string userName = "User";
    public static string mobileNo = string.Empty;

    public static List<Round> allRounds = new List<Round>();

    public static Round currentRound = new Round();

    public static int totalRoundPlayed = 0;

    public static float totalElapsedTime = 0f;

    public static float elapsedTimeInThisRound = 0f;

    public static GameSceneMode sceneMode = GameSceneMode.firstTime;

    #endregion

    #region Public 
    [HideInInspector]
    public float spinAmountOnThisBall;

    [HideInInspector]
    public float spinAmountNormalized, speedAmountNormalized;

    [HideInInspector]
    public bool IsBatsmanOut;

    [HideInInspector]
    public bool ballHitTheBatsmanBody;

    [HideInInspector]
    public bool ballHitTheBat;

    [HideInInspector]
    public bool ballCrossedWideChecker;

    [HideInInspector]
    public bool wideDone;

    [HideInInspector]
    public bool gotRunOnThisBall;

    [HideInInspector]
    public bool IsBallFinishTimerRunning;

    [HideInInspector]
    public bool wicketDroppedOnThisBall;

    public BoxCollider pitchCollider, field1, field2;
    #endregion
    #endregion

    private float ballFinishTimer;

    public TrailRenderer trailOfTheBall;


    //Static
    public static int runCount = 0, runCountOnThisRound = 0, wicketLostCount = 0, wicketLostCountOnThisRound = 0,
        ballCount = 0, ballOnThisRoundCount = 0, overCountOnThisRound = 0, totalOverCount = 0,
        numOfFoursOnThisRound = 0, numOfSixsOnThisRound = 0,numOfWidesOnThisRound=0;

    public Animator batsmanAnim;
    public static BatsmanType batsmanType;

    public TrailRenderer touchTrail;

    public GameObject appearSplash,disAppearSplash;
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        StartTask();

        touchTrail.gameObject.SetActive(false);
    }

    public static void ResetPerMatchStatics()
    {
    }

    private void StartTask()
    {
        // Each branch resets progressively less. firstTime clears game totals, match totals and
        // per-ball state. matchStart clears the match and the ball. Any other mode clears only the
        // ball and passes false to BallStart.
        if(sceneMode==GameSceneMode.firstTime)
        {
            appearSplash.SetActive(true);
            disAppearSplash.SetActive(false);
            // Invoke finds the method by name, so renaming NowBringDisAppearSplash breaks the
            // splash sequence. The first splash shows for 1.5 s, the second for 3 s, and then both
            // are hidden.
            Invoke("NowBringDisAppearSplash", 1.5f);
            InitGame();
            BallStart(true);

        }
        else if(sceneMode==GameSceneMode.matchStart)
        {
            appearSplash.SetActive(true);
            disAppearSplash.SetActive(false);
            Invoke("NowBringDisAppearSplash", 1.5f);
            InitOnEveryMatch();
            BallStart(true);
        }
        else
        {
            InitOnEveryBall();
            BallStart(false);
        }
    }

    void NowBringDisAppearSplash()
    {
        appearSplash.SetActive(false);
        disAppearSplash.SetActive(true);
        Invoke("NowDisableBothSplash",3f);
    }

    void NowDisableBothSplash()
    {
        appearSplash.SetActive(false);
        disAppearSplash.SetActive(false);
    }

    void InitGame()
    {
        InitOnEveryMatch();
        totalOverCount = 0;
        ballCount = 0;
        wicketLostCount = 0;
        runCount = 0;

        totalRoundPlayed = 0;
    }

    void InitOnEveryMatch()
    {
        InitOnEveryBall();
        overCountOnThisRound = 0;
        ballOnThisRoundCount = 0;
        wicketLostCountOnThisRound = 0;
        runCountOnThisRound = 0;
        numOfWidesOnThisRound=numOfSixsOnThisRound = numOfFoursOnThisRound = 0;

        totalElapsedTime =elapsedTimeInThisRound = 0;
    }

    void InitOnEveryBall()
    {
        wicketDroppedOnThisBall = IsBallFinishTimerRunning = gotRunOnThisBall = wideDone = ballCrossedWideChecker =
            ballHitTheBat = ballHitTheBatsmanBody = IsBatsmanOut = pitchCollider.enabled=field2.enabled=field1.enabled = false;

        ballFinishTimer = 0;

        trailOfTheBall.Clear();
        runOnThisBall = 0;
        // Player details are reloaded from PlayerPrefs on every ball, with an empty name and
        // number when nothing is stored.
        score = PlayerPrefs.GetInt("playerScore", 0);
        userName = PlayerPrefs.GetString("playerName", string.Empty);
        mobileNo = PlayerPrefs.GetString("playerMobileNo", string.Empty);
        // The ball is looked up by its tag and handed to BallThrowByScript, then its renderer and
        // shadow casting are turned off.
        GameObject ballNow = GameObject.FindGameObjectWithTag("ball");
        ballNow.SetActive(true);
        BallThrowByScript.instance.ball = ballNow;
        ballNow.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        BallThrowByScript.instance.ball.GetComponent<MeshRenderer>().enabled = false;
        spinAmountOnThisBall = 0;

        // Places the marker at a random point between the far limits' x and the near and far z, so
        // each fresh ball shows the marker somewhere in the drop area.
        float xPos = UnityEngine.Random.Range(BallDropPointCalculationController.instance.ballDropLimitFarL.position.x, BallDropPointCalculationController.instance.ballDropLimitFarR.position.x);
        float zPos = UnityEngine.Random.Range(BallDropPointCalculationController.instance.ballDropLimitNearL.position.z, BallDropPointCalculationController.instance.ballDropLimitFarL.position.z);

        BallDropPointCalculationController.instance.marker.position = new Vector3(xPos, BallDropPointCalculationController.instance.marker.position.y, zPos);

        UIcontroller.instance.UpdateMatchStatisticsUI();
    }

    void BallStart(bool IsThisFirstBallOfMatch)
    {

        // Overs come from integer division of balls by six, e.g. 13 balls gives 2 overs.
        totalOverCount = ballCount / 6;
        overCountOnThisRound = ballOnThisRoundCount / 6;

        AImode modeNow= AImode.easy;
        if(elevateAIdueToLastBallWicketDrop)
        {
            modeNow = AIcontroller.instance.GetOneLevelupAI(currentRound.batsman_AI_mode);
        }
        else if (currentRound.willUseDifficultyEveryBall)
        {
            // Integer Random.Range excludes its upper bound, so a random pick starting from the
            // round's level never returns hardest. In this branch, hardest comes only from the
            // final else.
            if (currentRound.batsman_AI_mode == AImode.easy)
                modeNow = (AImode)UnityEngine.Random.Range((int)AImode.easy, (int)AImode.hardest);
            else if(currentRound.batsman_AI_mode == AImode.normal)
                modeNow = (AImode)UnityEngine.Random.Range((int)AImode.normal, (int)AImode.hardest);
            else if (currentRound.batsman_AI_mode == AImode.hard)
                modeNow = (AImode)UnityEngine.Random.Range((int)AImode.hard, (int)AImode.hardest);
            else
                modeNow = AImode.hardest;
        }
        else
        {
            modeNow = currentRound.batsman_AI_mode;
        }

        // Cleared here so an elevation applies to one ball only.
        elevateAIdueToLastBallWicketDrop = false;
        AIcontroller.instance.SetBatAI(modeNow);

        BallDropPointCalculationController.instance.enabled = true;
        
        
        UIcontroller.instance.overTheWicket_BTN.interactable = UIcontroller.instance.roundTheWicket_BTN.interactable = true;

        UIcontroller.instance.StartShowingBallStartPositionSelectButtons();

        UIcontroller.instance.pauseMenu_BTN.interactable = true;

        UIcontroller.instance.UpdateMatchStatisticsUI();
    }

    public void EnablePitchColliderAfterBallDrop(float waitTimeToBeActivated)
    {
        // After the delay, the pitch and both field colliders, which are off since
        // InitOnEveryBall, come back on together.
        Invoke("ActivateAllCollidersNow", waitTimeToBeActivated);
    }

    void ActivateAllCollidersNow()
    {
        pitchCollider.enabled = field2.enabled = field1.enabled = true;
    }


    public void DoWide()
    {
        gotRunOnThisBall = true;
        runOnThisBall = 1;
        IsBatsmanOut = false;
        // A wide scores exactly one run through GameManager and is not an out.
        GameManager.instance.AddRun(1, true);

        wideDone = true; //for disabling those runs

    }


    public void InvokeFinishingThisBall(float waitTime)
    {
        IsBallFinishTimerRunning = true;
        ballFinishTimer = 0;
        // Overwrites the ballDuration default of 3.5 s, so each call sets its own delay.
        ballDuration = waitTime;
    }

    void Update()
    {
        if (PauseResumeController.IsGamePaused)
            return;

        // The timer uses scaled Time.deltaTime and skips paused frames, so slowed time or a pause
        // lengthens the real wait. The flag is cleared first, so FinishTheBall runs once per call.
        if (IsBallFinishTimerRunning)
        {
            ballFinishTimer += Time.deltaTime;
            if (ballFinishTimer > ballDuration)
            {

                IsBallFinishTimerRunning = false;
                GameManager.instance.FinishTheBall();
            }
        }

        if (recordTime)
        {
            totalElapsedTime += Time.deltaTime;
            elapsedTimeInThisRound += Time.deltaTime;
        }
    }



    #region Physics Parameter
    [Range(1, 100)]
    [HideInInspector]
    public float ballSpeedScript = 1f;

    [Range(1, 100)]
    [HideInInspector]
    public float ballSpeedPhysx = 1f;

    public float upAmountPitch =30;
    public float forwardAmountPitch =50;
    public float maxSpeed = 2.5f;
    public float ballMultiplier = 2f;
    public float worldMagnifier = 0.2f;
    public float ballDuration = 3.5f;
    #endregion


}
