/*
 * Moves the tutorial batsman sideways to meet the ball. Start places it at a random x between the
 * two limit transforms, keeping the y and z cached in Awake. On each unpaused frame while the
 * throw script is enabled, it slides toward the ball's drop x, clamped to the limits, and plays an
 * animation chosen by which limit is nearer.
 */
using UnityEngine;

public class TutorialBatsmanMoveController : MonoBehaviour
{
    public Transform leftLimit, rightLimit;
    public static TutorialBatsmanMoveController instance;
    private bool followDone = false;
    public Animator batsmanAnim;
    private Vector3 cachedPosition = new Vector3();
    public float batsmanMoveSpeed = 10.0f;

    void Awake()
    {
        instance = this;
        cachedPosition = this.transform.position;
    }

    void Start()
    {
        float xPos = Random.Range(leftLimit.position.x, rightLimit.position.x);
        Vector3 initialPosition = new Vector3(xPos, cachedPosition.y, cachedPosition.z);
        this.transform.position = initialPosition;

        followDone = false;
    }

    void Update()
    {
        if (TutorialPauseResumeController.IsGamePaused)
        {
            return;
        }
        
        if (TutorialBallThrowByScript.instance.enabled)
        {
            if (!followDone)
            {
                float xPos = TutorialBallThrowByScript.instance.targetPositionOfBallDrop.x;

                xPos = Mathf.Clamp(xPos, leftLimit.position.x, rightLimit.position.x);

                float distLeft = Mathf.Abs(xPos - leftLimit.position.x);
                float distRight = Mathf.Abs(xPos - rightLimit.position.x);

                // Plays "forward" only when the drop point is strictly nearer the left limit. For
                // example, limits -1 and 1 with drop x 0.3 give distances 1.3 and 0.7, so
                // "backward" plays.
                if (distLeft < distRight)
                {
                    batsmanAnim.Play("forward");
                }
                else
                {
                    batsmanAnim.Play("backward");
                }

                Vector3 followTransform = new Vector3(xPos, this.transform.position.y, this.transform.position.z);

                this.transform.position = Vector3.MoveTowards(this.transform.position, followTransform, batsmanMoveSpeed * Time.deltaTime);
                // Snaps into place within 0.01 and sets followDone. Only Start clears followDone,
                // so the batsman follows the ball once per Start.
                if (Vector3.Distance(this.transform.position, followTransform) < 0.01f)
                {
                    this.transform.position = followTransform;
                    followDone = true;
                }
            }
        }
    }
}
