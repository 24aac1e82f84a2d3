/*
 * While isRenderingTrail is on and the game is unpaused, moves target each frame to the mouse or
 * touch point. The point is projected aheadDist past uiCam's near clip plane.
 */
using UnityEngine;

public class TutorialSwipeTrailController : MonoBehaviour
{

    public Transform target;
    public Camera uiCam;
    public float aheadDist = 0.8f;

    public bool isRenderingTrail;

    public static TutorialSwipeTrailController instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
        isRenderingTrail = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (TutorialPauseResumeController.IsGamePaused || !isRenderingTrail)
        {
            return;
        }
        Vector3 touchPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, uiCam.nearClipPlane + aheadDist);
        Vector3 targetPos = uiCam.ScreenToWorldPoint(touchPos);
        target.position = targetPos;
    }
}
