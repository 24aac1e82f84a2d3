/*
 * Orients and spins the tutorial ball while it is still held kinematic, before release.
 * BallSpinSetup chooses a tilt about z from the spin amount and stores the speed fraction. Update
 * then turns the ball smoothly to that tilt and afterwards spins it about its local x axis every
 * frame until physics takes over.
 */
using UnityEngine;

public class TutorialBallRotate : MonoBehaviour {
	public static TutorialBallRotate instance;
	private bool startSpinningTheBall;
	public Vector3 leftSpinOrientationMax = new Vector3(0f, 0f, 45f);
    public Vector3 rightSpinOrientationMax = new Vector3(0f, 0f, -45f);
    private Vector3 selectedSpinOrientation = new Vector3();
	
	public float maxSpeed = 1f;
	public float minSpeed = 0.2f;
	private bool spinTheBallNormally;
    private float selectBallSpinNormalFrac;
	
	public float spinRotationSpeed = 20f;
	


	void Awake() {
		instance = this;
	}

	void Start () {
		startSpinningTheBall = spinTheBallNormally = false;
		this.transform.rotation = Quaternion.Euler(leftSpinOrientationMax);
	}

	void Update () {
		if(TutorialPauseResumeController.IsGamePaused) {
            return;
        }
		
		//if ball Position is not yet decided, no need to calculate stuffs
		if(!TutorialBallThrowByScript.instance.ball.GetComponent<Rigidbody>().isKinematic) {
		    return;
		}
		
		if(startSpinningTheBall) {
			Quaternion targetBallSpinOrientation = Quaternion.Euler(selectedSpinOrientation);
			// Slerp by spinRotationSpeed times deltaTime closes a fixed share of the remaining
			// angle each frame; within 0.1 degrees it snaps to the target and switches to normal
			// spinning.
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, targetBallSpinOrientation, spinRotationSpeed * Time.deltaTime);
			
			if(Quaternion.Angle(this.transform.rotation, targetBallSpinOrientation) < 0.1f) {
				this.transform.rotation = targetBallSpinOrientation;
				startSpinningTheBall = false;
				spinTheBallNormally = true;
			}
		}
		
		if(spinTheBallNormally) {
		    // The spin step is per frame, not per second: maxSpeed 1 with a fraction of 0.5 gives
		    // 1 + 0.3 × 0.5 = 1.15 degrees each frame.
		    float rotSpeedThisBall = maxSpeed + ((0.3f * maxSpeed) * selectBallSpinNormalFrac);
		    this.transform.Rotate(new Vector3(rotSpeedThisBall, 0f, 0f), Space.Self);
		}
	}
	
	public void BallSpinSetup(float spinAmount, float speedAmount) {
        startSpinningTheBall = true;
	    // Passes -1, 1, the right and left z limits and spinAmount to LerpSWT, and the result is
	    // negated to give the tilt angle.
	    float thisSpinOrientation = CricketExtensions.LerpSWT(-1f, 1f, rightSpinOrientationMax.z, leftSpinOrientationMax.z, spinAmount);
        selectedSpinOrientation = new Vector3(0, 0, -thisSpinOrientation);
        selectBallSpinNormalFrac = speedAmount;
	}
}
