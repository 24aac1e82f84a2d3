/*
 * Copies GameController's static match state into inspector-visible fields each frame, and keeps a
 * text log. Only one instance survives scene loads: Awake keeps the first and destroys later
 * copies, Start marks it DontDestroyOnLoad, and the static Log appends lines to that instance's
 * log.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameDebugger : MonoBehaviour
{
    public List<Round> allRounds = new List<Round>();
    public Round currentRound;

    public int runOnThisBall;

    public int score;

    public int runCount;
    public int runCountOnThisRound;

    public int wicketLostCount;
    public int wicketLostCountOnThisRound;

    public int ballCount;
    public int ballOnThisRoundCount;

    public int overCountOnThisRound;
    public int totalOverCount;

    public int totalRoundPlayed;

    public float totalElapsedTime;
    public float elapsedTimeInThisRound;

    public GameSceneMode sceneMode;

    public static GameDebugger instance;

    /// <summary>
    /// Multiline shows the log as a text area of up to 30 lines in the inspector.
    /// </summary>
    [Multiline(30)]
    [SerializeField]
    private string log = string.Empty;

	void Awake ()
    {
        // A copy made when its scene loads again leaves the kept one and its log in place.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

	void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}
	
	void Update ()
    {
        // currentRound keeps the last non-null round, so it still shows after GameController's
        // round becomes null.
        if (GameController.currentRound != null)
            currentRound = GameController.currentRound;



        runOnThisBall = GameController.runOnThisBall;

        score = GameController.score;

        runCount = GameController.runCount;
        runCountOnThisRound = GameController.runCountOnThisRound;

        wicketLostCount = GameController.wicketLostCount;
        wicketLostCountOnThisRound = GameController.wicketLostCountOnThisRound;

        ballCount = GameController.ballCount;
        ballOnThisRoundCount = GameController.ballOnThisRoundCount;

        overCountOnThisRound = GameController.overCountOnThisRound;
        totalOverCount = GameController.totalOverCount;

        // A list field takes the reference, not a copy, so later additions to GameController's
        // list show here at once.
        allRounds = GameController.allRounds;
        totalRoundPlayed = GameController.totalRoundPlayed;

        totalElapsedTime = GameController.totalElapsedTime;
        elapsedTimeInThisRound = GameController.elapsedTimeInThisRound;

        sceneMode = GameController.sceneMode;
	}

    /// <summary>
    /// Needs a kept instance: called before any Awake has run, instance is null and the append
    /// throws.
    /// </summary>
    public static void Log(string data)
    {
        instance.log += data + Environment.NewLine;
    }
}
