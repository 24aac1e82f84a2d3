/*
 * Turns a mouse or touch drag into a ball throw for the tutorial. While enabled, Update collects
 * per-frame pointer movement from the press onward. On release, IsThereAnySwipe tests the drag's
 * screen-relative distance and speed against two thresholds. If both pass, CalculateInput turns
 * the summed drag into spin, speed and pitch values on TutorialGameController, sets up the ball
 * spin, swaps UI panels, resumes the game and disables this component. The component starts
 * disabled and must be enabled from outside, and OnEnable then resets all swipe state.
 */
using System.Collections.Generic;
using UnityEngine;


public class TutorialInputController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened controller.
    /// </summary>
    public static TutorialInputController instance;

    public float delayAmount = 1.8f;

    /// <summary>
    /// Pixel movement per held frame since the press; each analysis method sums the list and
    /// divides by the screen size.
    /// </summary>
    public List<Vector3> mouseDeltas = new List<Vector3> ();
    Vector3 lastMousePos = new Vector3 ();

    /// <summary>
    /// Real-time seconds at the press and at the accepted release; their difference is the swipe
    /// duration.
    /// </summary>
    float timeInit, timeFinish;

    public float maxTime = 2.5f;
    float timer;
    bool inputListened = false;

    int mouseupCount = 0;

    public bool inputStart = false;

    public float distanceDebug;

    private bool soundPlayed;

    [Range (0f, 1f)]
    public float swipeSoundPlaySpeedThreshold = 0.3f;
    [Range (0f, 2f)]
    public float normalizedDeviceScreenDistanceForSwipeSound = 0.7f;

    string errorCode = string.Empty;

    void Awake()
    {
        instance = this;
        // Starting disabled means Update does not run until something enables the component.
        this.enabled = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        mouseDeltas.Clear();
        lastMousePos = Input.mousePosition;

        mouseDeltas.Clear();
        lastMousePos = new Vector3();

        timeInit = timeFinish = timer = 0f;
        inputListened = false;
        mouseupCount = 0;
        soundPlayed = false;
        // With inputStart set, the first held frame records a start position instead of a delta
        // measured from the zero vector.
        inputStart = true;

        mouseDeltas.Clear();
        timeInit = Time.realtimeSinceStartup;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseDeltas.Clear();
            timeInit = Time.realtimeSinceStartup;

            inputStart = true;
        }
        
        inputListened = false;

        if (!inputListened)
        {
            if (Input.GetMouseButton(0))
            {
                // Reached on the press frame, or when the button was already held as this component
                // was enabled: that frame restarts the timing and records a position instead of
                // adding a delta.
                if (inputStart)
                {
                    timeInit = Time.realtimeSinceStartup;
                    inputStart = false;
                    mouseDeltas.Clear();
                }
                else
                {
                    // Movement in pixels since the previous held frame.
                    Vector3 delta = Input.mousePosition - lastMousePos;
                    mouseDeltas.Add(delta);
                } // endif


                // Runs every held frame on the running total, so the sound can play mid-drag.
                DecideForSound(mouseDeltas);
                lastMousePos = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                // A drag that fails either test is discarded below, and the component stays
                // enabled for another try.
                if (IsThereAnySwipe())
                {
                    inputListened = true;
                    timeFinish = Time.realtimeSinceStartup;
                    CalculateInput("mouse up hoise");
                }

                mouseDeltas.Clear();
                inputStart = false;
            }


        }

    }

    void CalculateInput(string status)
    {
        Vector3 vec = new Vector3();

        foreach (Vector3 v in mouseDeltas)
            vec += v;

        // Scales the sum to screen fractions, e.g. a 540 px upward drag on a 1080 px tall screen
        // gives y = 0.5.
        vec.x /= Screen.width;
        vec.y /= Screen.height;

        // In degrees from -180 to 180, where 90 is straight up. An angle below 0 leaves the
        // previous spin unchanged.
        float angle = Mathf.Atan2(vec.y, vec.x);
        angle = (180.0f / Mathf.PI) * angle;

        float dist = Vector3.Distance(vec, Vector3.zero);
        distanceDebug = dist;

        float timeDist = Mathf.Abs(timeFinish - timeInit);

        float speedVec = dist / timeDist;

        if (angle >= 0 && angle <= 90)
        {
            // Angle 60 gives (90 - 60) * 0.67 = 20.1, and angle 120 gives -(120 - 90) * 0.67 =
            // -20.1, so a straight-up swipe gives 0.
            TutorialGameController.instance.spinAmountOnThisBall = 90f - angle;
            TutorialGameController.instance.spinAmountOnThisBall *= 0.67f;
        }
        else if (angle > 90 && angle <= 180)
        {
            TutorialGameController.instance.spinAmountOnThisBall = -1 * (angle - 90f);
            TutorialGameController.instance.spinAmountOnThisBall *= 0.67f;
        }


        // Speed is in screen fractions per second, e.g. a distance of 0.8 over 0.2 s gives 4, and
        // 4 / 7 is about 0.57.
        float speedNormalized = speedVec / 7f;
        speedNormalized = Mathf.Clamp01(speedNormalized);

        TutorialGameController.instance.speedAmountNormalized = speedNormalized;
        // The largest raw spin is 90 * 0.67 = 60.3, so 20.1 maps to 0.335 and the clamp only trims
        // the extremes.
        TutorialGameController.instance.spinAmountNormalized = Mathf.Clamp(TutorialGameController.instance.spinAmountOnThisBall / 60f, -1, 1);

        // Raises the stored pitch by up to 30 percent at full speed, applied on top of its current
        // value.
        TutorialGameController.instance.forwardAmountPitch = TutorialGameController.instance.forwardAmountPitch + (0.3f * TutorialGameController.instance.forwardAmountPitch * speedNormalized);

        // Speed 0 gives 1 and speed 1 gives maxSpeed, and the script speed is always 1.6 times
        // this.
        TutorialGameController.instance.ballSpeedPhysx = Mathf.Lerp(1, TutorialGameController.instance.maxSpeed, speedNormalized);
        TutorialGameController.instance.ballSpeedScript = 1.6f * TutorialGameController.instance.ballSpeedPhysx;

        // Disabling here stops any further input from reaching this method after the throw.
        this.enabled = false;

        TutorialBallRotate.instance.BallSpinSetup(TutorialGameController.instance.spinAmountNormalized, TutorialGameController.instance.speedAmountNormalized);

        TutorialUIController.instance.swipePanel.SetActive(false);

        TutorialUIController.instance.allGoodPanel.SetActive(true);

        TutorialPauseResumeController.instance.ResumeGame();

    }




    /// <summary>
    /// Uses unscaled time so counting continues while Time.timeScale is zero, and once maxTime is
    /// exceeded it throws with the current deltas.
    /// </summary>
    void RunTimer()
    {
        timer += Time.unscaledDeltaTime;

        if (timer > maxTime)
        {
            inputListened = true;
            timeFinish = Time.realtimeSinceStartup;
            CalculateInput("time up");
            timer = 0;
        }
    }

    void DecideForSound(List<Vector3> deltaListArg)
    {
        // Once played, the sound stays silent until OnEnable clears the flag.
        if (soundPlayed)
            return;

        Vector3 vec = new Vector3();

        foreach (Vector3 v in deltaListArg)
            vec += v;

        vec.x /= Screen.width;
        vec.y /= Screen.height;

        float dist = Vector3.Distance(vec, Vector3.zero);

        // Measures to the current frame because no release time exists yet.
        float timeDist = Mathf.Abs(Time.realtimeSinceStartup - timeInit);

        float speedVec = dist / timeDist;

        speedVec /= 7f;

        speedVec = Mathf.Clamp01(speedVec);

        if (dist > normalizedDeviceScreenDistanceForSwipeSound && speedVec > swipeSoundPlaySpeedThreshold)
        {
            TutorialAudioController.instance.PlaySwipeSound();
            soundPlayed = true;
        }

    }

    bool IsThereAnySwipe()
    {
        bool retVal = false;

        Vector3 vec = new Vector3();

        foreach (Vector3 v in mouseDeltas)
            vec += v;

        vec.x /= Screen.width;
        vec.y /= Screen.height;

        float dist = Vector3.Distance(vec, Vector3.zero);

        float timeDist = Mathf.Abs(Time.realtimeSinceStartup - timeInit);

        float speedVec = dist / timeDist;

        speedVec /= 7f;

        speedVec = Mathf.Clamp01(speedVec);

        // Rebuilt on each check, so it ends empty or holds one or both pass messages joined
        // together.
        errorCode = string.Empty;
        if (dist > normalizedDeviceScreenDistanceForSwipeSound && speedVec > swipeSoundPlaySpeedThreshold)
        {
            retVal = true;
        }

        if (dist > normalizedDeviceScreenDistanceForSwipeSound)
            errorCode += "distance test passed";

        if (speedVec > swipeSoundPlaySpeedThreshold)
            errorCode += "speed test passed";

        return retVal;
    }


}
