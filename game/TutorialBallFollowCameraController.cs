/*
 * Moves the main camera during the tutorial delivery, first tracking the ball along z and then
 * returning to where the camera stood at Awake. Each start method stops any running coroutine
 * before starting its own, so following and reverting never run together. Both loops hold still
 * while the tutorial is paused, and the revert disables the component once the camera is back.
 */
using UnityEngine;
using System.Collections;

public class TutorialBallFollowCameraController : MonoBehaviour {
    public static TutorialBallFollowCameraController instance;
    public float ballFollowSpeed;
    public float revertSpeed;
    public float zDist;
    public float xDist;
    public float yDist;

    private GameObject cameraObj;
	private Vector3 cameraInitPos = new Vector3();
    
    void Awake() {
        instance = this;
        this.enabled = false;
		// The camera position at Awake is the home position that RevertBackInitPosition returns
		// to.
		cameraInitPos = Camera.main.transform.position;
    }
    
    void Start () {
        
    }
    
    void Update () {
    }
    
    public void StartFollowingBall() {
        cameraObj = Camera.main.gameObject;
        if(!this.enabled) {
            this.enabled = true;
        }
        StopAllCoroutines();
        StartCoroutine(StartFollowBallCoR(cameraObj));
    }
    
    /// <summary>
    /// Only z changes: the target is zDist ahead of the ball's z, reached at no more than
    /// ballFollowSpeed units per second, while x and y stay where they are.
    /// </summary>
    IEnumerator StartFollowBallCoR(GameObject cameraObject) {
        while (true)
        {
            if (TutorialPauseResumeController.IsGamePaused)
            {
                yield return null;
                continue;
            }
            Vector3 targetPos = new Vector3();

			targetPos.x = cameraObject.transform.position.x;
			targetPos.y = cameraObject.transform.position.y;
			targetPos.z = zDist + TutorialBallThrowByScript.instance.ball.transform.position.z;
			
			cameraObject.transform.position = Vector3.MoveTowards(cameraObject.transform.position, targetPos, ballFollowSpeed * Time.deltaTime);

			yield return null;
		}
	}
	
    public void RevertBackToInitPosition(string status) {
        cameraObj = Camera.main.gameObject;
        if(!this.enabled) {
            this.enabled = true;
        }
        StopAllCoroutines();
        StartCoroutine(RevertBackInitPosition());
    }
    
    /// <summary>
    /// Moves toward the home position at revertSpeed per second and snaps to it once within 0.1
    /// units, then stops.
    /// </summary>
    IEnumerator RevertBackInitPosition() {
        while(true) {
            if(TutorialPauseResumeController.IsGamePaused) {
                yield return null;
                continue;
            }
            cameraObj.transform.position = Vector3.MoveTowards(cameraObj.transform.position, cameraInitPos, revertSpeed *  Time.deltaTime);
            if(Vector3.Distance(cameraObj.transform.position, cameraInitPos) < 0.1f) {
                cameraObj.transform.position = cameraInitPos;
                StopCoroutine(StartFollowBallCoR(cameraObj));
                this.enabled = false;
                break;
            }

            yield return null;
        }
    }
}
