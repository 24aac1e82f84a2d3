/*
 * Prepares each tutorial ball and times its end. InitOnEveryBall turns off the pitch and field
 * colliders and clears the trail. It then hides the object tagged "ball", hands it to
 * TutorialBallThrowByScript, and moves the drop marker to a random point.
 * EnablePitchColliderAfterBallDrop turns the colliders back on after a delay.
 * InvokeFinishingThisBall starts a timer that Update advances only while unpaused and that calls
 * TutorialGameManager.FinishTheBall once when it expires.
 */
using UnityEngine;

public class TutorialGameController : MonoBehaviour
{
    public float upAmountPitch = 30;
    public float forwardAmountPitch = 50;
    public float maxSpeed = 2.5f;
    [HideInInspector]
    public float spinAmountOnThisBall;
    [HideInInspector]
    public float spinAmountNormalized;
    [HideInInspector]
    public float speedAmountNormalized;

    public static TutorialGameController instance;
    [Range(1f, 100f)]
    [HideInInspector]
    public float ballSpeedScript = 1.0f;
    [Range(1f, 100f)]
    [HideInInspector]
    public float ballSpeedPhysx = 1.0f;
    public BoxCollider pitchCollider;
    public MeshCollider field1, field2;
    public float ballMultiplier = 2;
    public float worldMagnifier = 0.2f;
    [HideInInspector]
    public bool IsBallFinishTimerRunning = false;
    private float ballFinishTimer = 0.0f;
    public float ballDuration = 3.5f;
    public TrailRenderer trailOfTheBall;
    public Animator batsmanAnim;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        InitOnEveryBall();
    }

    private void InitOnEveryBall()
    {
        pitchCollider.enabled = field1.enabled = field2.enabled = false;

        ballFinishTimer = 0;
        trailOfTheBall.Clear();

        GameObject newBall = GameObject.FindGameObjectWithTag("ball");
        newBall.SetActive(false);

        TutorialBallThrowByScript.instance.ball = newBall;
        newBall.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        TutorialBallThrowByScript.instance.ball.GetComponent<MeshRenderer>().enabled = false;
        spinAmountOnThisBall = 0;

        // x is drawn between the far-left and far-right limits and z between the near-left and
        // far-left limits; the marker keeps its own y.
        float nextBallDropPosX = Random.Range(TutorialBallDropPointCalculationController.instance.ballDropLimitFarL.position.x,
        TutorialBallDropPointCalculationController.instance.ballDropLimitFarR.position.x);
        float nextBallDropPosZ = Random.Range(TutorialBallDropPointCalculationController.instance.ballDropLimitNearL.position.z,
        TutorialBallDropPointCalculationController.instance.ballDropLimitFarL.position.z);

        TutorialBallDropPointCalculationController.instance.marker.position = new Vector3(nextBallDropPosX, TutorialBallDropPointCalculationController.instance.marker.position.y, nextBallDropPosZ);
    }

    public void EnablePitchColliderAfterBallDrop(float waitTimeToBeActivated)
    {
        // Invoke calls the method by name, so this string must match ActivateAllCollidersNow; the
        // delay counts scaled time.
        Invoke("ActivateAllCollidersNow", waitTimeToBeActivated);
    }

    void ActivateAllCollidersNow()
    {
        pitchCollider.enabled = field1.enabled = field2.enabled = true;
    }

    public void InvokeFinishingThisBall(float waitTime)
    {
        // Restarts the count and overwrites ballDuration, so the wait from the latest call wins.
        IsBallFinishTimerRunning = true;
        ballFinishTimer = 0;
        ballDuration = waitTime;
    }

    void Update()
    {
        if (TutorialPauseResumeController.IsGamePaused)
        {
            return;
        }
        
        if (IsBallFinishTimerRunning)
        {
            ballFinishTimer += Time.deltaTime;
            // The comparison is strictly greater, so with ballDuration 3.5 the ball finishes on
            // the first frame past 3.5 seconds.
            if (ballFinishTimer > ballDuration)
            {
                IsBallFinishTimerRunning = false;
                TutorialGameManager.instance.FinishTheBall();
            }
        }
    }

}
