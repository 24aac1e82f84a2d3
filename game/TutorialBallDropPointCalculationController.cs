/*
 * Lets the player pick where the tutorial ball lands by holding a touch or mouse button on the
 * pitch until a radial loader fills. The script starts disabled and is enabled by the
 * start-position selector. Each frame it raycasts the pointer against the masked layers, chooses
 * absolute or relative placement when the press begins, clamps the point to the four limit
 * transforms and moves the marker and loader there. Time counts toward selection only while the
 * pointer is judged stationary. When the timer passes timeToSelectPosition, it hands the point to
 * the ball thrower, starts slow motion and camera follow, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialBallDropPointCalculationController : MonoBehaviour {
    public static TutorialBallDropPointCalculationController instance;
    public Transform marker;
    public LayerMask mask;
    public RectTransform loader;
    
    /// <summary>
    /// Seconds the pointer must stay still on a valid spot before the drop point is taken.
    /// </summary>
    public float timeToSelectPosition = 4;
    private float timerSelect;
	
    private Ray ray;
    private RaycastHit hit;

	public Transform ballDropLimitFarL;
	public Transform ballDropLimitFarR;
	public Transform ballDropLimitNearL;
	public Transform ballDropLimitNearR;

	/// <summary>
	/// When off, presses that start nearer than the near limit place nothing; when on, they drag
	/// the marker by relative movement.
	/// </summary>
	public bool enableRelativePositioning = false;
	public float relativeSpeed = 10f;
	public CurrentBallPositionMode ballPlaceMode;
	private Vector3 lastHitPos = new Vector3();
	private Vector3 currentMarkerPosition = new Vector3();
	
	//input State Listeners	
	public TouchMouseState inputState = TouchMouseState.mouseDownStationary;
	/// <summary>
	/// Length of each window, in seconds, over which pointer movement is added up before the
	/// stationary or moving state is decided.
	/// </summary>
	public float movementListenDuration = 0.7f;
	/// <summary>
	/// Threshold on the total movement in a window, measured in screen fractions.
	/// </summary>
	public float thresHoldMagnitude = 0.1f;
	private float timerMovementListener = 0f;
	private Vector3 lastMousePos = new Vector3();
	private List<Vector3> deltaList = new List<Vector3>();
    
    void Awake() {
        instance = this;
        marker.gameObject.SetActive(false);
        loader.gameObject.SetActive(false);
        // Starts disabled so no input is read until a start position has been picked.
        this.enabled = false;
    }
    
    void OnEnable() {
        loader.gameObject.SetActive(true);
        loader.GetComponent<Image>().fillAmount = 0;
        // The pitch collider is turned on here, presumably so the layer-masked raycast has a
        // surface to hit.
        TutorialGameController.instance.pitchCollider.enabled = true;
        marker.gameObject.SetActive(true);
    }
    
	void Update () {
        if(TutorialPauseResumeController.IsGamePaused) {
            return;
        }

        //Calculate input State
        ListenForInputMovementStates();

        //Check for ball drop position
        bool shouldProceed = false;
        Vector3 targetPositionBallMove = new Vector3();
		// shouldProceed is true only while a button is held and the ray hits a masked collider.
		if(Input.GetMouseButton(0) || Input.GetMouseButton(1)) {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out hit, Mathf.Infinity, mask)) {
                targetPositionBallMove = hit.point;
                shouldProceed = true;
            }
        }
        
        //just started touching, decision point
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) {
			// A press that lands short of the near limit's z starts relative mode; anything else
			// is absolute.
			if(shouldProceed) {
				if(targetPositionBallMove.z < ballDropLimitNearL.position.z) {
					ballPlaceMode = CurrentBallPositionMode.relative;
				}
				else {
					ballPlaceMode = CurrentBallPositionMode.absolute;
				}
			}
		}

        //Hit is valid --proceed to place ball
		if(Input.GetMouseButton(0) || Input.GetMouseButton(1)) {
			if(shouldProceed) {
                targetPositionBallMove = hit.point;

                //if relative, set defaults
				if(ballPlaceMode == CurrentBallPositionMode.relative) {
					if(enableRelativePositioning) {
						// On the first frame of a press the marker starts at the near edge under
						// the pointer, and lastHitPos is reset so no jump is added from an earlier
						// drag.
						if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) {
							targetPositionBallMove.z = ballDropLimitNearL.position.z;
							currentMarkerPosition = targetPositionBallMove;
							lastHitPos = hit.point;
						}
						// The marker then moves by how far the hit point moved since the last
						// frame and is clamped, so dragging from off the pitch still steers it
						// inside the limits.
						Vector3 deltaMovement = (hit.point - lastHitPos);
						currentMarkerPosition = currentMarkerPosition + deltaMovement;
						CricketUtility.ClampPosition(ballDropLimitNearR.position.x, ballDropLimitNearL.position.x, ballDropLimitFarR.position.z, ballDropLimitNearL.position.z, ref currentMarkerPosition);
						targetPositionBallMove = currentMarkerPosition;
						lastHitPos = hit.point;
					}
					else {
						// Relative presses are ignored entirely when relative positioning is off.
						return;
					}
				}
				
				//clamp position
				CricketUtility.ClampPosition(ballDropLimitNearR.position.x, ballDropLimitNearL.position.x, ballDropLimitFarR.position.z, ballDropLimitNearL.position.z, ref targetPositionBallMove);
				
				//set visual cues
				PlaceMarkerAndLoader(targetPositionBallMove);

                // Once the loader is full the choice is final, and this component stops reading
                // input.
                if(timerSelect > timeToSelectPosition) {
                    DecideBallDropPosition(targetPositionBallMove);
                    this.enabled = false;
                }
            }
            else {
                // Releasing the button, or pointing away from the pitch, hides the loader and
                // resets the timer, so the hold must start again.
                DisableLoader();
            }
        }
        else {
            DisableLoader();
        }
    }
    
    private void DisableLoader() {
        if(loader.gameObject.activeInHierarchy) {
            loader.gameObject.SetActive(false);
        }
        timerSelect = 0f;
        loader.GetComponent<Image>().fillAmount = 0;
    }

    /// <summary>
    /// The order matters: enabling the thrower resets the ball to its chosen start point before the
    /// selector locks the choice and the drop coroutine starts moving it. The coroutine is started
    /// on this component, and disabling the component does not stop it.
    /// </summary>
    private void DecideBallDropPosition(Vector3 targetPositionBallMove) {
        loader.GetComponent<Image>().fillAmount = 0;
        
        TutorialBallThrowByScript.instance.enabled = true;
        TutorialBallStartPositionSelectController.instance.BallDropPositionSelectedEvent();
		
		//disable pitch collider
        TutorialGameController.instance.pitchCollider.enabled = false;
        StartCoroutine(TutorialBallThrowByScript.instance.StartDroppingBallByScript(targetPositionBallMove));
        
        //SLOW MOTION NOW
        TutorialTimeController.instance.SlowDownTime();
        
        TutorialBallFollowCameraController.instance.StartFollowingBall();

        TutorialUIController.instance.touchNHoldPanel.SetActive(false);

        //this component
        instance.enabled = false;
    }

    /// <summary>
    /// The loader is anchored at the target's viewport position so it sits over the marker on
    /// screen.
    /// </summary>
    void PlaceMarkerAndLoader(Vector3 targetPosition) {
        marker.position = targetPosition;

        Vector2 dropPos = Camera.main.WorldToViewportPoint(targetPosition);
        loader.anchorMin = dropPos;
        loader.anchorMax = dropPos;

        if(!loader.gameObject.activeInHierarchy) {
            loader.gameObject.SetActive(true);
        }
        
        //start calculating selection time only if not moving ...
        if(inputState == TouchMouseState.mouseDownStationary) {
            timerSelect +=Time.deltaTime;
        }
        
        // The fill is the fraction of the hold time elapsed: 2 s of a 4 s requirement gives 0.5.
        float fill = timerSelect / timeToSelectPosition;
        loader.GetComponent<Image>().fillAmount = fill;
    }
	
	/// <summary>
	/// Runs every frame, button held or not, adding up mouse deltas and deciding the state once per
	/// window.
	/// </summary>
	void ListenForInputMovementStates() {
		timerMovementListener += Time.deltaTime;
		Vector3 deltaMovement = Input.mousePosition - lastMousePos;
		deltaList.Add(deltaMovement);
		
		if(timerMovementListener > movementListenDuration) {
			Vector3 totalDeltaInListenDuration = new Vector3();
			for(int i = 0; i < deltaList.Count; i++) {
				totalDeltaInListenDuration += deltaList[i];
			}
			totalDeltaInListenDuration.z = 0;
			// Dividing by the screen size makes the threshold independent of resolution: 200 px
			// sideways on a 1920-wide screen is about 0.104, which passes 0.1 and counts as
			// moving.
			totalDeltaInListenDuration.x /= Screen.width;
			totalDeltaInListenDuration.y /= Screen.height;
			if(totalDeltaInListenDuration.magnitude > thresHoldMagnitude) {
				inputState = TouchMouseState.mouseDownMoving;
			}
			else {
				inputState = TouchMouseState.mouseDownStationary;
				
			}
			// The state only changes at window ends, so the loader can keep filling for up to one
			// window after movement starts.
			deltaList.Clear();
			timerMovementListener = 0f;
		}
		
		lastMousePos = Input.mousePosition;
	}
}
