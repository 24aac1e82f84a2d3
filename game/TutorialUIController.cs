/*
 * Drives the tutorial's guidance panels and buttons. Start shows only the left-right ball position
 * panel and plays "Show" on the left-right button animator, and HideLeftRightButtons plays "Hide"
 * the same way. Both go through a coroutine that checks on each unpaused frame whether the named
 * state has passed a set fraction of its length, then runs a callback. Retry reloads the current
 * scene and Done loads the progression scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialUIController : MonoBehaviour
{
    /// <summary>
    /// Static, so the count survives the reloads that RetryButtonPressed performs and keeps
    /// counting across them.
    /// </summary>
    private static int retry_buttonPress = 0;

    public Animator leftRightButtonAnim;

    public Color selectedColor, unselectedColor;

    //guidance panels
    public GameObject leftRightBallPosPanel;
    public GameObject touchNHoldPanel;
    public GameObject swipePanel;
    public GameObject allGoodPanel;
    public GameObject RetryPanel;

    public static TutorialUIController instance = null;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        leftRightBallPosPanel.SetActive(true);
        touchNHoldPanel.SetActive(false);
        swipePanel.SetActive(false);
        allGoodPanel.SetActive(false);
        RetryPanel.SetActive(false);

        StartShowingBallStartPositionSelectButtons();
    }

    void Update()
    {
    }

    public void HideLeftRightButtons()
    {
        StartCoroutine(HideLeftRightButtonSeq(OnHideLeftRightButtons));
    }

    void OnHideLeftRightButtons()
    {
    }

    IEnumerator HideLeftRightButtonSeq(System.Action callBack = null)
    {
        yield return(PlayAndWaitForAnimation("Hide", leftRightButtonAnim, AnimationTypeUI.showHidePosition, 0.97f));

        if (callBack != null)
        {
            callBack();
        }
    }

    IEnumerator PlayAndWaitForAnimation(string animationStateName, Animator anim, AnimationTypeUI showHideType = AnimationTypeUI.showHidePosition, float finishAtPercent = 0.98f, System.Action callback = null)
    {
        // For showHidePosition, "Show" sets the scale to zero first, and the object is activated
        // before the state plays.
        if (showHideType == AnimationTypeUI.showHidePosition)
        {
            if (animationStateName == "Show")
            {
                anim.transform.localScale = Vector3.zero;
            }
            anim.gameObject.SetActiveSWT(true);
        }

        anim.Play(animationStateName);

        while (true)
        {
            if (!TutorialPauseResumeController.IsGamePaused)
            {
                AnimatorStateInfo currState = anim.GetCurrentAnimatorStateInfo(0);

                // Finishes once the named state's normalizedTime passes finishAtPercent, for
                // example 0.97 for Hide, about 97 percent through; "Hide" then deactivates the
                // object.
                if ((currState.IsName(animationStateName) && (currState.normalizedTime > finishAtPercent)))
                {
                    if (showHideType == AnimationTypeUI.showHidePosition)
                    {
                        if (animationStateName == "Hide")
                        {
                            anim.gameObject.SetActiveSWT(false);
                        }
                    }
                    break;
                }
            }
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }

    //ALL BUTTON PRESS MESSAGES

    void StartShowingBallStartPositionSelectButtons()
    {
        StartCoroutine(PlayAndWaitForAnimation("Show", leftRightButtonAnim, AnimationTypeUI.showHidePosition, 0.98f, OnShowLeftRightButtons));
    }

    void OnShowLeftRightButtons()
    {
    }

    public void ShowRetryPanel()
    {
        RetryPanel.SetActive(true);
    }

    public void RetryButtonPressed()
    {
        // The load takes effect on the next frame, so the event below is still sent. Because of
        // the post-increment, the first press reports 0.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("ButtonPress", "Press Tutorial Retry Button", "Button", retry_buttonPress++);
        }
    }

    public void DoneButtonPressed()
    {
        SceneManager.LoadScene(GameSceneController.progressionSceneNameST);
    }
}
