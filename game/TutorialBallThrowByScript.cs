/*
 * Delivers the tutorial ball: it is moved by script in a straight line to the chosen pitch point
 * and then handed to physics with a bounce force. Enabling the component resets the ball to its
 * start position as a kinematic body. The drop coroutine pauses the tutorial once for the swipe
 * lesson as the ball nears the pitch. On landing it plays the drop sound, restores normal time and
 * the camera, applies the force and schedules the end of the ball. The component then disables
 * itself.
 */
using UnityEngine;
using System.Collections;

public class TutorialBallThrowByScript : MonoBehaviour {
	[HideInInspector]
	public GameObject ball;
	public static TutorialBallThrowByScript instance;

    [HideInInspector]
    public bool ballEnteredDropTargetVolume = false;
	public bool swipeTutorialShown;
	public float moveSpeed = 10.0f;
	private Vector3 toTargetPosDir = new Vector3();
	private Rigidbody ballRGD;
	
	[HideInInspector]
	public Vector3 targetPositionOfBallDrop = new Vector3();
	
	[Range(0f, 1f)]
	public float swipeTutorialAppearTime = 0.3f;
	
	void Awake() {
	    instance = this;
        this.enabled = false;
        swipeTutorialShown = false;
	}

	void OnEnable() {
		InitBallPosition();
        ball.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        TutorialUIController.instance.HideLeftRightButtons();
        ballEnteredDropTargetVolume = false;
        ball.SetActive(true);
	}

	void Start () {
	}
	
	void Update () {
	}
    
    public IEnumerator StartDroppingBallByScript(Vector3 targetPos) {
        ballRGD = ball.gameObject.GetComponent<Rigidbody>();
        targetPositionOfBallDrop = targetPos;
        
        toTargetPosDir = targetPos - ball.transform.position;
        toTargetPosDir.Normalize();

		// The full distance is measured once at the start, so the swipe trigger is a fixed share
		// of the whole flight.
		float fullDistance = Vector3.Distance(targetPos, ball.transform.position);
		
	    while(true) {
	        if(TutorialPauseResumeController.IsGamePaused) {
                yield return new WaitForEndOfFrame();
                continue;
            }
	        // Speed is moveSpeed scaled by the controller's ballSpeedScript, in units per second.
	        ball.transform.position = Vector3.MoveTowards(ball.transform.position, targetPos , moveSpeed * TutorialGameController.instance.ballSpeedScript * Time.deltaTime);
            
            //show the swipe tutorial once the ball is close enough to the pitch
            if(Vector3.Distance(ball.transform.position, targetPos) < swipeTutorialAppearTime * fullDistance && !swipeTutorialShown) {
                TutorialUIController.instance.swipePanel.SetActive(true);
                TutorialPauseResumeController.instance.PauseGame();
                TutorialInputController.instance.enabled = true;
                swipeTutorialShown = true;
                TutorialSwipeTrailController.instance.isRenderingTrail = true;
            }
            
            // The ball snaps to the target once within 0.05 units so the bounce starts exactly at
            // the chosen point.
            if(Vector3.Distance(ball.transform.position, targetPos) < 0.05f) {
                ball.transform.position = targetPos;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        
        //sounds
        TutorialAudioController.instance.PlayBallDropSound();
        
        //Actually apply force here:
        Vector3 reflectedForward = Vector3.Reflect(toTargetPosDir, Vector3.up);
		
		Vector3 upVec = Vector3.up * TutorialGameController.instance.upAmountPitch;
		Vector3 forwardVec = reflectedForward * TutorialGameController.instance.forwardAmountPitch;
		// -Vector3.left is +x, so positive spin pushes the ball toward +x.
		Vector3 spinVec = -Vector3.left * TutorialGameController.instance.spinAmountOnThisBall;
		
		// The spin term is added after ballMultiplier, so only the worldMagnifier factor scales
		// it.
		Vector3 targetDir = (upVec + forwardVec) * TutorialGameController.instance.ballMultiplier + spinVec;
		
		targetDir *= TutorialGameController.instance.worldMagnifier;
		ballRGD.isKinematic = false;
		ballRGD.useGravity = true;
		// Velocity is cleared as the body stops being kinematic, so only the force below sets the
		// bounce.
		ballRGD.velocity = Vector3.zero;
        ballRGD.WakeUp();
        
        //reverting time and camera-pos
        if(TutorialTimeController.instance.state != TutorialTimeController.TimeState.normal) {
            // Camera and time are restored only if slow motion is still active.
            TutorialBallFollowCameraController.instance.RevertBackToInitPosition("pitch trigger paise");
            TutorialTimeController.instance.NormalizeTime();
        }
        ballRGD.AddForce(targetDir);

        //invoke OutofScreen coroutine to check for next ball;
        TutorialGameController.instance.InvokeFinishingThisBall(4.5f);
        TutorialGameController.instance.EnablePitchColliderAfterBallDrop(0.7f);
        TutorialBallDropPointCalculationController.instance.marker.gameObject.SetActive(false);
        this.enabled = false;
    }

	/// <summary>
	/// The ball is reset kinematic and without gravity so the scripted movement, not physics,
	/// drives it until release.
	/// </summary>
	void InitBallPosition() {
		ballRGD = ball.GetComponent<Rigidbody>();
		
		ballRGD.gameObject.GetComponent<MeshRenderer>().enabled = true;
		ballRGD.velocity = Vector3.zero;
        ballRGD.Sleep();
		ballRGD.isKinematic = true;
		ballRGD.useGravity = false;
		ballRGD.transform.position = TutorialBallStartPositionSelectController.instance.ballPositionSelected;
	}
}
