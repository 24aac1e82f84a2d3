/*
 * Turns one mouse or touch swipe into ball spin and speed. After a release has been seen since
 * enabling, Update records how far the pointer moves each frame while the button is held. The
 * swipe ends on a later release, or once held time passes maxTime. CalculateInput then sums those
 * movements in screen-relative units, converts their direction into spin and their distance over
 * time into speed, and writes both into GameController. It then disables itself and calls the
 * ball, time and camera controllers; DecideForSound plays a swipe sound at most once per enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputController : MonoBehaviour
{
    public static InputController instance;
    
    /// <summary>
    /// Gates Update; it becomes true once any release has been counted, or through Delay.
    /// </summary>
    public bool scriptActiveCustom;
    private float timeInit;
    private float timeFinish;
    private float timer;
    private bool inputListened;
    /// <summary>
    /// The first release after enabling only unlocks input, so a hold carried in from earlier is
    /// not read as a swipe.
    /// </summary>
    private int mouseupCount;
    public float distanceDebug;
    public float delayAmount = 1.8f;
    /// <summary>
    /// Pixel movement per held frame, summed by both CalculateInput and DecideForSound.
    /// </summary>
    private List<Vector3> mouseDeltas = new List<Vector3>();
    private Vector3 lastMousePos;
    public float maxTime = 2.5f;
    private bool soundPlayed;
    [Range(0f, 1f)]
    public float swipeSoundPlaySpeedThreshold = 0.3f;
    [Range(0f, 2f)]
    public float normalizedDeviceScreenDistanceForSwipeSound = 0.7f;

    private void Awake()
    {
        instance = this;
        // Starts disabled, so Update does nothing until other code enables the component.
        enabled = false;

    }

    void Start()
    {

    }

    private void OnEnable()
    {
        mouseDeltas.Clear();
        lastMousePos = Input.mousePosition;

        mouseDeltas.Clear();
        lastMousePos = new Vector3();
        // Every enable starts a fresh swipe, with timing, counters and the sound flag reset.
        timeInit = timeFinish = timer = 0f;
        inputListened = false;
        mouseupCount = 0;
        scriptActiveCustom = false;
        soundPlayed = false;

    }


    void Delay()
    {
        scriptActiveCustom = true;

    }

    // Update is called once per frame
    void Update()
    {

        if (PauseResumeController.IsGamePaused)
        {
            return;
        }

        // delay initial input considering a drag of holding at the start
        if (Input.GetMouseButtonUp(0))
        {
            mouseupCount++;
        }
        if (mouseupCount > 0)
        {
            scriptActiveCustom = true;
        }
        if (!scriptActiveCustom)
        {
            return;
        }

        inputListened = false;
        {
            if (!inputListened)
            {
                if (Input.GetMouseButton(0))
                {
                    // RunTimer can finish the swipe here and disable the component, but the rest
                    // of this frame still runs.
                    RunTimer();

                    // The press frame only stamps the start time; later held frames each add their
                    // movement since the previous frame.
                    if (Input.GetMouseButtonDown(0) && mouseupCount > 0)
                    {
                        timeInit = Time.realtimeSinceStartup;

                    }
                    else
                    {
                        Vector3 delta = Input.mousePosition - lastMousePos;
                        mouseDeltas.Add(delta);
                    }
                    DecideForSound(mouseDeltas);

                    lastMousePos = Input.mousePosition;
                }


                // Requiring more than one release keeps the unlocking release from ending a swipe.
                if (Input.GetMouseButtonUp(0) && mouseupCount > 1/*also exclude first mousedown*/)
                {
                    inputListened = true;
                    timeFinish = Time.realtimeSinceStartup;
                    CalculateInput("mouse up hoise");
                }
            }
        }
    }

    private void CalculateInput(string status)
    {
        Vector3 totalDelta = new Vector3();
        foreach (Vector3 item in mouseDeltas)
        {
            totalDelta += item;
        }


        // Makes the result independent of resolution: 540 px on a 1080-wide screen becomes 0.5.
        totalDelta.x /= Screen.width;
        totalDelta.y /= Screen.height;


        // Folding downward swipes onto upward ones keeps the angle between 0° (right) and 180°
        // (left).
        if (totalDelta.y < 0)
        {
            totalDelta.y *= -1f;
        }

        float angle = Mathf.Atan2(totalDelta.y, totalDelta.x);
        angle = 180 * angle / Mathf.PI;

        float dist = Vector3.Distance(totalDelta, Vector3.zero);

        distanceDebug = dist;
        float timeDiff = Mathf.Abs(timeFinish - timeInit);
        float velocityAmount = dist / timeDiff; //speed = distance / time

        #region Spin
        // Straight up (90°) gives no spin. At 45° the spin is (90-45)*0.67 = 30.15, which
        // normalizes to 0.5.
        if (angle >= 0 && angle <= 90f)
        {
            GameController.instance.spinAmountOnThisBall = 90f - angle;
            GameController.instance.spinAmountOnThisBall *= 0.67f;
        }
        else if (angle > 90f && angle <= 180f)
        {
            // Leftward swipes spin the other way: 135° gives -(45)*0.67 = -30.15, normalizing to
            // -0.5.
            GameController.instance.spinAmountOnThisBall = -(angle - 90f);
            GameController.instance.spinAmountOnThisBall *= 0.67f;
        }
        #endregion

        // Seven screen-units per second counts as full speed: 0.7 over 0.2 s is 3.5, giving 0.5.
        float normalized = velocityAmount / 7f;
        normalized = Mathf.Clamp01(normalized);
        GameController.instance.speedAmountNormalized = normalized;
        GameController.instance.spinAmountNormalized = Mathf.Clamp(GameController.instance.spinAmountOnThisBall / 60f, -1, 1);
        // Pitch grows by up to 30% of its current value, so the effect compounds across swipes.
        GameController.instance.forwardAmountPitch = GameController.instance.forwardAmountPitch +
            0.3f * GameController.instance.forwardAmountPitch * normalized;

        // Speed runs from 1 when normalized is 0 up to maxSpeed when it is 1; the scripted speed
        // is 1.6 times that.
        GameController.instance.ballSpeedPhysx = Mathf.Lerp(1, GameController.instance.maxSpeed, normalized);
        GameController.instance.ballSpeedScript = 1.6f * GameController.instance.ballSpeedPhysx;


        // No further swipes are read until the component is re-enabled, which resets its state
        // through OnEnable.
        enabled = false;

        BallRotate.instance.BallSpinSetup(GameController.instance.spinAmountNormalized, GameController.instance.speedAmountNormalized);

        
        TimeController.instance.NormalizeTime();


        BallFollowCameraController.instance.RevertBackToInitPosition("from input controller");


    }

    void RunTimer()
    {
        // Counts only frames with the button held, using scaled frame time.
        timer += Time.deltaTime;
        if (timer > maxTime)
        {
            inputListened = true;
            timeFinish = Time.realtimeSinceStartup;
            CalculateInput("time up");
            timer = 0f;
        }
    }
    void DecideForSound(List<Vector3> deltaListArg)
    {
        if (soundPlayed)
        {
            return;
        }
        Vector3 totalDelta = new Vector3();
        foreach (Vector3 item in deltaListArg)
        {
            totalDelta += item;
        }


        totalDelta.x /= Screen.width;
        totalDelta.y /= Screen.height;

        float dist = Vector3.Distance(totalDelta, Vector3.zero);

        // Speed is averaged over the whole time since the press.
        float timeDiff = Mathf.Abs(Time.realtimeSinceStartup - timeInit);
        float velocityAmount = dist / timeDiff; //speed = distance / time

        float normalized = velocityAmount / 7f;
        normalized = Mathf.Clamp01(normalized);
        // The sound needs both a long enough drag and a fast enough one.
        if (dist > normalizedDeviceScreenDistanceForSwipeSound && normalized > swipeSoundPlaySpeedThreshold)
        {
            AudioController.instance.PlaySwipeSound();
            soundPlayed = true;
        }
    }
}
