/*
 * Lets the player choose where the bowled ball will pitch by holding the mouse button down on the
 * pitch. Each frame Update raycasts the cursor against mask and clamps the hit inside the four
 * limit transforms. It then moves marker there and fills the radial loader while the pointer stays
 * still. Once the hold time exceeds timeToSelectPosition, DecideBallDropPosition hands the point
 * to BallThrowByScript and the component disables itself. It starts disabled, and enabling it runs
 * OnEnable, which shows the loader and marker and turns on the pitch collider the raycast needs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallDropPointCalculationController : MonoBehaviour
{
    public static BallDropPointCalculationController instance;

    public Transform marker;
    public LayerMask mask;

    public RectTransform loader;

    private float timerSelect;
    private Ray ray;
    private RaycastHit hit;

    public float timeToSelectPosition = 4;

    public Transform ballDropLimitFarL, ballDropLimitFarR, ballDropLimitNearL, ballDropLimitNearR;


    public bool enableRelativePositioning = false;
    private Vector3 lastHitPos = new Vector3();
    public float relativeSpeed = 10;
    public CurrentBallPositionMode ballPlaceMode;
    private Vector3 currentMarkerPosition = new Vector3();

    public TouchMouseState inputState;

    public TrailRenderer touchTrail;

    private float timerMovementListener;
    public float movementListenDuration = 0.7f;
    public float thresHoldMagnitude = 0.1f;


    private Vector3 lastMousePos = new Vector3();
    private List<Vector3> deltaList = new List<Vector3>();

    void Awake()
    {
        instance = this;

        marker.gameObject.SetActive(false);
        loader.gameObject.SetActive(false);

        this.enabled = false;
    }

    void OnEnable()
    {
        loader.gameObject.SetActive(true);
        loader.GetComponent<Image>().fillAmount = 0f;
        GameController.instance.pitchCollider.enabled = true;
        marker.gameObject.SetActive(true);

    }

    void Update()
    {
        if (PauseResumeController.IsGamePaused)
            return;

        ListenForInputMovementStates();

        bool hitSomething = false;
        Vector3 targetPosition = new Vector3();
        if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
            {
                targetPosition = hit.point;
                hitSomething = true;

            }

        }

        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            if (hitSomething)
            {
                // On the press frame, a hit nearer than the near limit line selects relative mode
                // and any other hit selects absolute mode. The mode then holds for the rest of the
                // press.
                if (targetPosition.z < ballDropLimitNearL.position.z)
                    ballPlaceMode = CurrentBallPositionMode.relative;
                else
                    ballPlaceMode = CurrentBallPositionMode.absolute;
            }
        }

        if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
        {
            if (hitSomething)
            {


                targetPosition = hit.point;


                // In relative mode the marker starts on the near limit line where the press landed
                // and then moves by the cursor's world movement each frame, so a drag of 0.3 units
                // along x shifts it 0.3 units. With relative positioning turned off, the frame
                // returns without moving the marker or resetting the loader.
                if (ballPlaceMode == CurrentBallPositionMode.relative)
                {
                    if (enableRelativePositioning)
                    {
                        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                        {
                            targetPosition.z = ballDropLimitNearL.position.z;
                            currentMarkerPosition = targetPosition;
                            lastHitPos = hit.point;
                        }

                        Vector3 deltaPos = hit.point - lastHitPos;
                        currentMarkerPosition = currentMarkerPosition + deltaPos;
                        CricketUtility.ClampPosition(ballDropLimitNearR.position.x, ballDropLimitNearL.position.x, ballDropLimitFarR.position.z, ballDropLimitNearL.position.z, ref currentMarkerPosition);
                        targetPosition = currentMarkerPosition;
                        lastHitPos = hit.point;

                        
                    }
                    else
                        return;
                }
                // Bounds come from the near limits' x and from the far-right and near-left z, so
                // absolute placement also stays inside the drop area.
                CricketUtility.ClampPosition(ballDropLimitNearR.position.x, ballDropLimitNearL.position.x, ballDropLimitFarR.position.z, ballDropLimitNearL.position.z, ref targetPosition);

                PlaceMarkerAndLoader(targetPosition);

                // Reaching the hold time commits the point, and disabling the component stops
                // further selection for this ball.
                if (timerSelect > timeToSelectPosition)
                {
                    DecideBallDropPosition(targetPosition);
                    this.enabled = false;
                }
            }
            else
            {
                DisableLoader();
            }
        }
        else
        {
            DisableLoader();
        }


    }

    private void DisableLoader()
    {
        if (loader.gameObject.activeInHierarchy)
            loader.gameObject.SetActive(false);

        // Resetting the timer makes releasing the button, or moving off the masked surface,
        // restart the hold count from zero.
        timerSelect = 0;
        loader.GetComponent<Image>().fillAmount = 0f;
    }



    void DecideBallDropPosition(Vector3 targetPositionBallMove)
    {
        loader.GetComponent<Image>().fillAmount = 0f;

        BallThrowByScript.instance.enabled = true;

        BallStartPositionSelectController.instance.BallDropPositionSelectedEvent();

        // The pitch collider used for picking is switched off before the drop coroutine starts.
        GameController.instance.pitchCollider.enabled = false;

        StartCoroutine(BallThrowByScript.instance.StartDroppingBallByScript(targetPositionBallMove));

        InputController.instance.enabled = true;
        TimeController.instance.SlowDownTime();

        BallFollowCameraController.instance.StartFollowingBall();
        touchTrail.gameObject.SetActive(true);
    }


    void PlaceMarkerAndLoader(Vector3 targetPosition)
    {
        marker.position = targetPosition;

        // The marker's viewport point, from 0 to 1 on each axis, is used for both anchors, so the
        // loader sits over the marker at any screen size.
        Vector2 markerPos = Camera.main.WorldToViewportPoint(targetPosition);

        loader.anchorMin = markerPos;
        loader.anchorMax = markerPos;

        if (!loader.gameObject.activeInHierarchy)
            loader.gameObject.SetActive(true);

        // The hold time only grows while the pointer is judged stationary. For example, after 2 s
        // held still with timeToSelectPosition 4, the fill is 0.5.
        if (inputState == TouchMouseState.mouseDownStationary)
        {
            timerSelect += Time.deltaTime;
        }

        float ratio = timerSelect / timeToSelectPosition;

        loader.GetComponent<Image>().fillAmount = ratio;


    }

    private void ListenForInputMovementStates()
    {
        timerMovementListener += Time.deltaTime;
        Vector3 delta = Input.mousePosition - lastMousePos;
        deltaList.Add(delta);
        // Every movementListenDuration seconds, the summed pointer movement is divided by the
        // screen size. On a 1920 by 1080 screen, 300 px across gives about 0.16, which is above
        // the default 0.1 and so counts as moving. The samples and the timer then restart.
        if (timerMovementListener > movementListenDuration)
        {

            Vector3 dir = new Vector3();
            for (int i = 0; i < deltaList.Count; i++)
            {
                dir += deltaList[i];
            }
            dir.z = 0f;
            dir.x = dir.x / Screen.width;
            dir.y = dir.y / Screen.height;
            if (dir.magnitude > thresHoldMagnitude)
            {
                inputState = TouchMouseState.mouseDownMoving;
            }
            else
            {
                inputState = TouchMouseState.mouseDownStationary;
            }
            deltaList.Clear();
            timerMovementListener = 0f;
        }
        lastMousePos = Input.mousePosition;
    }
}
