/*
 * The status panel starts hidden. StatusUISequence shows a message, hides it and then runs a
 * callback. UpdateMatchStatisticsUI formats GameController's counts for this round against the
 * current Round's targets. The side buttons are shown and hidden through one tracked coroutine, so
 * a new Show or Hide cancels the one still running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay HUD: the status message, the match figures, and the bowling-side buttons.
/// </summary>
public class UIcontroller : MonoBehaviour
{
    public static UIcontroller instance;

    public Button overTheWicket_BTN, roundTheWicket_BTN, pauseMenu_BTN;
    public Image overWicketPosIMG, roundWicketPosIMG;
    public Color selectedColor, unselectedColor;

    public GameObject statusPanel;
    public Text statusText;
    public Text runText, wicketText, ballText;

    public Animator leftRightButtonAnim;
    private Coroutine leftRightButtonSeq;

    void Awake()
    {
        instance = this;
        statusPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the message for the given seconds of game time, hides it, then calls onFinish.
    /// </summary>
    public void StartStatusUISequences(string message, float seconds, System.Action onFinish)
    {
        StartCoroutine(StatusUISequence(message, seconds, onFinish));
    }

    IEnumerator StatusUISequence(string message, float seconds, System.Action onFinish)
    {
        statusText.text = message;
        statusPanel.SetActive(true);
        // WaitForSeconds runs on scaled time, so time spent at a zero time scale does not count.
        yield return new WaitForSeconds(seconds);
        statusPanel.SetActive(false);
        if (onFinish != null)
        {
            onFinish();
        }
    }

    public void UpdateMatchStatisticsUI()
    {
        Round round = GameController.currentRound;
        runText.text = "Runs " + GameController.runCountOnThisRound + "/" + round.run;
        wicketText.text = "Wickets " + GameController.wicketLostCountOnThisRound + "/" + round.wicket;
        // Overs come from the over count plus balls modulo 6, and the target uses integer
        // division. With overCount 2, ballOnThisRoundCount 14 and round.ball 30, this shows "Overs
        // 2.2/5".
        ballText.text = "Overs " + GameController.overCountOnThisRound + "." + (GameController.ballOnThisRoundCount % 6) + "/" + (round.ball / 6);
    }

    public void StartShowingBallStartPositionSelectButtons()
    {
        PlayLeftRightButtons("Show", null);
    }

    public void HideLeftRightButtons(System.Action onDone = null)
    {
        PlayLeftRightButtons("Hide", onDone);
    }

    void PlayLeftRightButtons(string state, System.Action onDone)
    {
        // A stopped sequence never reaches its onDone, so a Hide callback is lost if Show or Hide
        // starts again before it ends.
        if (leftRightButtonSeq != null)
        {
            StopCoroutine(leftRightButtonSeq);
        }
        leftRightButtonSeq = StartCoroutine(PlayAndWaitForAnimation(state, onDone));
    }

    /// <summary>
    /// Plays Show or Hide on the side buttons and waits for it, not counting paused time; Hide then
    /// deactivates them.
    /// </summary>
    IEnumerator PlayAndWaitForAnimation(string state, System.Action onDone)
    {
        if (state == "Show")
        {
            leftRightButtonAnim.gameObject.SetActiveSWT(true);
        }
        // When the object is inactive, for example on a Hide while already hidden, there is no
        // wait and onDone still runs at once.
        if (leftRightButtonAnim.gameObject.activeInHierarchy)
        {
            leftRightButtonAnim.Play(state);
            while (true)
            {
                AnimatorStateInfo stateInfo = leftRightButtonAnim.GetCurrentAnimatorStateInfo(0);
                // The loop ends only once the named state is current and 97% played, and never
                // while paused.
                if (!PauseResumeController.IsGamePaused && stateInfo.IsName(state) && stateInfo.normalizedTime > 0.97f)
                {
                    break;
                }
                yield return null;
            }
        }
        if (state == "Hide")
        {
            leftRightButtonAnim.gameObject.SetActiveSWT(false);
        }
        if (onDone != null)
        {
            onDone();
        }
    }

    public void InActiveAllButtons()
    {
        // FindObjectsOfType returns only active objects, so buttons inactive at this moment stay
        // interactable.
        foreach (Button button in FindObjectsOfType<Button>())
        {
            button.interactable = false;
        }
    }
}
