/*
 * Scripts a bowled ball's approach to the pitch: the ball is moved kinematically from its selected
 * start position to a target point, then handed to the physics engine with a bounce force.
 * Enabling the component resets the ball and hides the UI buttons. A caller then runs
 * StartDroppingBallByScript, which disables the component when it finishes. Awake disables it at
 * once, so OnEnable runs only when something enables it later.
 */
using UnityEngine;
using System.Collections;

public class BallThrowByScript : MonoBehaviour {

	[HideInInspector]public GameObject ball;
	public static BallThrowByScript instance;
	[HideInInspector]public bool ballEnteredDropTargetVolume;

	private Rigidbody ballRGD;
	public float moveSpeed = 10f;
	Vector3 toTargetPosDir = new Vector3();
	[HideInInspector]
	public Vector3 targetPositionOfBallDrop = new Vector3();

	void Awake(){
		instance = this;
		this.enabled = false;
	}

	void OnEnable(){
		InitBallPosition ();
		ball.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		// disable UI
		UIcontroller.instance.InActiveAllButtons ();
		UIcontroller.instance.HideLeftRightButtons (null);
		ballEnteredDropTargetVolume = false;
	}

	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public IEnumerator StartDroppingBallByScript(Vector3 targetPos){
		ballRGD = ball.GetComponent<Rigidbody> ();
		targetPositionOfBallDrop = targetPos;

		// find andle of travel to target.
		toTargetPosDir = targetPos - ball.transform.position;
		// The normalized travel direction is kept so it can be mirrored off the ground after the
		// ball arrives.
		toTargetPosDir.Normalize ();

		// proceed until ball falls to the target.
		while(true){
			// While paused the ball stays put, but the loop still yields every frame, so the drop
			// resumes where it stopped.
			if(!PauseResumeController.IsGamePaused){
				ball.transform.position = Vector3.MoveTowards (ball.transform.position, targetPos, moveSpeed * GameController.instance.ballSpeedScript * Time.deltaTime);
				if (Vector3.Distance (ball.transform.position, targetPos) < 0.05f) {
					ball.transform.position = targetPos;
					break;
				}
			}
			yield return new WaitForEndOfFrame ();
		}

		AudioController.instance.PlayBallDropSound ();

		// apply velocit forward on the direction of bounce.
		Vector3 reflectedForward =  Vector3.Reflect (toTargetPosDir, Vector3.up);

		Vector3 upVec = Vector3.up * GameController.instance.upAmountPitch;
		Vector3 forwardVec = reflectedForward * GameController.instance.forwardAmountPitch;

		Vector3 spinVec = -Vector3.left * GameController.instance.spinAmountOnThisBall;

		// Spin is added after ballMultiplier, so only the worldMagnifier scales it; e.g. up
		// (0,2,0), forward (0,0,3), multiplier 2 and spin 1 give (1,4,6) before magnifying.
		Vector3 targetDir = (upVec + forwardVec) * GameController.instance.ballMultiplier + spinVec;
		targetDir = targetDir * GameController.instance.worldMagnifier;

		// Physics is switched back on here so the force below moves the ball.
		ballRGD.isKinematic = false;
		ballRGD.useGravity = true;

		ballRGD.velocity = new Vector3(0,0,0);
		ballRGD.WakeUp ();
		if(TimeController.instance.state != TimeController.TimeState.normal){
			BallFollowCameraController.instance.RevertBackToInitPosition("pitch trigger paise");
			TimeController.instance.NormalizeTime ();
		}
		ballRGD.AddForce(targetDir);
		GameController.instance.InvokeFinishingThisBall (4.5f);
		GameController.instance.EnablePitchColliderAfterBallDrop (0.7f);
		BallDropPointCalculationController.instance.marker.gameObject.SetActive (false);
		this.enabled = false;
	}

	/// <summary>
	/// The ball is made kinematic and gravity-free so only the scripted MoveTowards moves it until
	/// the drop completes.
	/// </summary>
	void InitBallPosition(){
		ballRGD = ball.GetComponent<Rigidbody> ();
		ballRGD.gameObject.GetComponent<MeshRenderer> ().enabled = true;
		ballRGD.velocity = new Vector3(0,0,0);
		ballRGD.Sleep ();
		ballRGD.isKinematic = true;
		ballRGD.useGravity = false;
		ballRGD.transform.position = BallStartPositionSelectController.instance.ballPositionSelected;
	}
}
