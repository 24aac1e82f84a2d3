/*
 * Holds whether the ball is bowled over or round the wicket and applies that choice. Applying it
 * moves the ball to the matching transform, colours the two UI markers and stores the resulting
 * position in ballPositionSelected. Start applies the default mode once. After that the choice
 * changes only through the UI button handler, which is ignored while paused or after the drop
 * point has been chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallStartPositionSelectController : MonoBehaviour
{

    #region  FIelds
    public Transform overTheWicketPos, roundTheWicketPos;
    public static BallStartPositionSelectController instance;


    [HideInInspector]
    public BallStartPositionMode ballStartMode;

    [HideInInspector]
    public bool ballDropPositionSelectedAlready;

    [HideInInspector]
    public Vector3 ballPositionSelected= new Vector3();
    #endregion


    #region Unity's Methods
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        UpdateBallStartPositionRelatedInformation();
    }

    #endregion

    #region Non-Unity's Methods

    public void PressBallStartPosUIButton(bool overTheWicket)
    {
        if (PauseResumeController.IsGamePaused || ballDropPositionSelectedAlready)
            return;

        if (overTheWicket)
            ballStartMode = BallStartPositionMode.overTheWicket;
        else
            ballStartMode = BallStartPositionMode.roundTheWicket;

        UpdateBallStartPositionRelatedInformation();
        UIcontroller.instance.HideLeftRightButtons();
    }

    public void BallDropPositionSelectedEvent()
    {

        // Once the drop point is set, both side buttons are made non-interactable and the flag
        // blocks further changes. The ball therefore keeps its starting position for this
        // delivery.
        UIcontroller.instance.overTheWicket_BTN.interactable = UIcontroller.instance.roundTheWicket_BTN.interactable = false;
        UpdateBallStartPositionRelatedInformation();
        UIcontroller.instance.HideLeftRightButtons();
        
        ballDropPositionSelectedAlready = true;
    }

    public void UpdateBallStartPositionRelatedInformation()
    {

        UIcontroller ui = UIcontroller.instance;
        if (ballStartMode == BallStartPositionMode.overTheWicket)
        {
            BallThrowByScript.instance.ball.transform.position = overTheWicketPos.position;

            ui.overWicketPosIMG.color = ui.selectedColor;
            ui.roundWicketPosIMG.color = ui.unselectedColor;
        }
        else
        {
            BallThrowByScript.instance.ball.transform.position = roundTheWicketPos.position;

            ui.overWicketPosIMG.color =  ui.unselectedColor;
            ui.roundWicketPosIMG.color = ui.selectedColor;
        }

        // Read from the ball after moving it, so it matches the transform just applied.
        ballPositionSelected =  BallThrowByScript.instance.ball.transform.position;
    }

    #endregion
}
