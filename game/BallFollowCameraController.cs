/*
 * Moves the main camera along z to keep a fixed offset from the ball, and later glides it back to
 * the position it had when Awake ran. Both moves run as coroutines started through the static
 * instance. Each start first stops all running coroutines, so following and reverting never run
 * together. While the game is paused the coroutines keep looping without moving the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallFollowCameraController : MonoBehaviour
{
    public static BallFollowCameraController instance;

    public float ballFollowSpeed, revertSpeed;


    public float zDist, xDist, yDist;
    private Vector3 cameraInitPos = new Vector3();

    private GameObject cameraObj;

    void Awake()
    {
        instance = this;
        this.enabled = false;
        cameraInitPos = Camera.main.transform.position;
    }
    void Start()
    {
    }


    void Update()
    {
    }

    public void StartFollowingBall()
    {
        cameraObj = Camera.main.gameObject;
        if (!this.enabled)
            this.enabled = true;
        StopAllCoroutines();
        StartCoroutine(StartFollowBallCoR(cameraObj));
    }

    IEnumerator StartFollowBallCoR(GameObject cameraObject)
    {
        while (true)
        {
            if (!PauseResumeController.IsGamePaused)
            {
                Vector3 pos = new Vector3();
                pos.x = cameraObject.transform.position.x;
                pos.y = cameraObject.transform.position.y;
                // Only z tracks the ball. A ball at z 10 with zDist -5 aims for z 5, approached at
                // no more than ballFollowSpeed units per second.
                pos.z = zDist + BallThrowByScript.instance.ball.transform.position.z;

                cameraObject.transform.position = Vector3.MoveTowards(cameraObject.transform.position, pos, ballFollowSpeed * Time.deltaTime);
            }
            yield return null;
        }
    }

    public void RevertBackToInitPosition(string status)
    {
        cameraObj = Camera.main.gameObject;
        if (!this.enabled)
            this.enabled = true;
        StopAllCoroutines();
        StartCoroutine(RevertBackInitPosition());

    }

    IEnumerator RevertBackInitPosition()
    {
        while (true)
        {
            if (!PauseResumeController.IsGamePaused)
            {

                cameraObj.transform.position = Vector3.MoveTowards(cameraObj.transform.position, cameraInitPos, revertSpeed * Time.deltaTime);

                // Within 0.1 units the camera snaps to the start position and the component
                // disables itself, which ends the loop.
                if (Vector3.Distance(cameraObj.transform.position, cameraInitPos) < 0.1f)
                {
                    cameraObj.transform.position = cameraInitPos;
                    this.StopCoroutine(StartFollowBallCoR(cameraObj));
                    this.enabled = false;
                    break;
                }
            }
            yield return null;
        }
    }
}
