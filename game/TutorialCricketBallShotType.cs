/*
 * Holds the shot index that a shot trigger gives the ball and turns it into a one-off push on the
 * ball's Rigidbody. Index -1, set at the start and by Reset, means no shot. Index 1 pushes back, 2
 * back and up, 3 left and up, 4 left, 5 right and up, and 6 right, and each of these plays the bat
 * hit sound.
 */
using UnityEngine;

public class TutorialCricketBallShotType : MonoBehaviour
{
    public int ShotType = -1;
    private Rigidbody ball;

    void Start()
    {
        ball = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// The Rigidbody is fetched here as well because OnEnable runs before Start, so AddForceByIndex
    /// can use it as soon as the object is enabled.
    /// </summary>
    void OnEnable()
    {
        ball = GetComponent<Rigidbody>();
    }

    public void Reset()
    {
        ShotType = -1;
    }

    public void SetShotType(int index)
    {
        this.ShotType = index;
    }

    public void AddForceByIndex()
    {
        switch (ShotType)
        {
            case 1:
                ball.AddForce(Vector3.back * 100);
                TutorialAudioController.instance.PlayBallBatHitSound();
                break;
            case 2:
                ball.AddForce(Vector3.back * 500);
                ball.AddForce(Vector3.up * 500);
                TutorialAudioController.instance.PlayBallBatHitSound();
                break;
            case 3:
                ball.AddForce(Vector3.left * 500);
                ball.AddForce(Vector3.up * 500);
                TutorialAudioController.instance.PlayBallBatHitSound();
                break;
            case 4:
                ball.AddForce(Vector3.left * 500);
                TutorialAudioController.instance.PlayBallBatHitSound();
                break;
            case 5:
                ball.AddForce(Vector3.right * 500);
                ball.AddForce(Vector3.up * 500);
                TutorialAudioController.instance.PlayBallBatHitSound();
                break;
            case 6:
                ball.AddForce(Vector3.right * 500);
                TutorialAudioController.instance.PlayBallBatHitSound();
                break;
            // Any other index, -1 included, applies no force and plays no sound.
            default:
                break;
        }
    }
}
