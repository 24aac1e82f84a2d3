/*
 * Handles the tutorial choice between over-the-wicket and round-the-wicket, moving the ball to the
 * matching start transform and recording that position. A UI button press sets the mode, swaps the
 * tutorial panels and enables drop-point selection. Once a drop point is confirmed, further
 * presses are ignored. The thrower reads ballPositionSelected to place the ball when it is
 * enabled.
 */
using UnityEngine;

public class TutorialBallStartPositionSelectController : MonoBehaviour {
    public GameObject selectLeftRightButtonsPanel;
    
    public Transform overTheWicketPos;
    public Transform roundTheWicketPos;
    
	public static TutorialBallStartPositionSelectController instance;
	
	[HideInInspector]
	public BallStartPositionMode ballStartMode;
	[HideInInspector]
	public bool ballDropPositionSelectedAlready;
    [HideInInspector]
    public Vector3 ballPositionSelected = new Vector3();
    
    void Awake() {
        instance = this;
    }

	void Start () {
	    UpdateBallStartPositionRelatedInformation();
	}
	
	/// <summary>
	/// Presses are ignored while paused or after the drop point has been fixed, so the side cannot
	/// change mid-delivery.
	/// </summary>
	public void PressBallStartPosUIButton(bool overTheWicket) {
        if(TutorialPauseResumeController.IsGamePaused || ballDropPositionSelectedAlready) {
            return;
        }
		if(overTheWicket) {
			ballStartMode = BallStartPositionMode.overTheWicket;
		}
		else {
			ballStartMode = BallStartPositionMode.roundTheWicket;
		}
		
		UpdateBallStartPositionRelatedInformation();
		
	    selectLeftRightButtonsPanel.SetActive(false);
        TutorialUIController.instance.leftRightBallPosPanel.SetActive(false);
        TutorialUIController.instance.touchNHoldPanel.SetActive(true);
        TutorialBallDropPointCalculationController.instance.enabled = true;
	}

	public void BallDropPositionSelectedEvent() {
        UpdateBallStartPositionRelatedInformation();
        TutorialUIController.instance.HideLeftRightButtons();
        ballDropPositionSelectedAlready = true;
	}

	/// <summary>
	/// Uses the round-the-wicket position for any mode other than overTheWicket, and always
	/// refreshes ballPositionSelected from the ball's new position.
	/// </summary>
	public void UpdateBallStartPositionRelatedInformation() {
		if(ballStartMode == BallStartPositionMode.overTheWicket) {
			TutorialBallThrowByScript.instance.ball.transform.position = overTheWicketPos.position;
		}
		else {
			TutorialBallThrowByScript.instance.ball.transform.position = roundTheWicketPos.position;
		}
		ballPositionSelected = TutorialBallThrowByScript.instance.ball.transform.position;
	}
}
