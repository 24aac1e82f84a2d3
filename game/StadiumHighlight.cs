/*
 * Drives how one stadium icon looks on the progression screen. Every frame it shows the lock
 * marker unless isActivated is set, and it eases the icon's scale toward double size while
 * highlighted and back to normal otherwise. On each change of highlight state it starts or resets
 * the text animation and the background animator once. Start expects children named "Tfx", "TFXBG"
 * and "Ring".
 */
using UnityEngine;
using UnityEngine.UI;
using TextFx;

public class StadiumHighlight : MonoBehaviour {

    private Vector3 currentScale;
    private Vector3 targetScale;

    public bool isHighLighted;
    public bool isActivated;

    private bool playedAnimation;

    private TextFxUGUI text;
    public GameObject TFX_BG;
    public GameObject lockObject;

    private Button button;

    public GameObject Ring;


    // Use this for initialization
    void Start () {
        currentScale = transform.localScale;
        // Both scales are fixed from the scale at Start, so the highlight target is twice that
        // size.
        targetScale = currentScale * 2.0f;

        text = transform.FindChild("Tfx").GetComponent<TextFxUGUI>();
        TFX_BG = transform.FindChild("TFXBG").gameObject;

        Ring = transform.FindChild("Ring").gameObject;
        // Hidden until ProgressionManager calls ShowRing.
        Ring.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so a change to isActivated elsewhere shows up on the next frame.
        if (lockObject != null)
        {
            if (isActivated == true)
            {
                lockObject.SetActive(false);
            }
            else
            {
                lockObject.SetActive(true);
            }
        }

        float cameraCenterPoint = Mathf.Abs(Camera.main.WorldToScreenPoint(transform.position).x - (Screen.width / 2));

        if (isHighLighted == true)
        {
            // Lerp factor 30 × deltaTime is 0.5 at 60 frames per second, so each frame closes half
            // the gap. Shrinking uses 10, which is a third as fast.
            transform.localScale = Vector3.Lerp(transform.localScale, targetScale, Time.deltaTime * 30);
            // playedAnimation makes the text animation and the "Show" animator flag fire once per
            // highlight, not every frame.
            if (playedAnimation == false)
            {
                text.AnimationManager.PlayAnimation(0f, 0);
                TFX_BG.GetComponent<Animator>().SetBool("Show", true);
                 playedAnimation = true;
            }
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, currentScale, Time.deltaTime * 10);
            if (playedAnimation == true)
            {
                playedAnimation = false;
                TFX_BG.GetComponent<Animator>().SetBool("Show", false);
                text.AnimationManager.ResetAnimation();
            }
          
        }
    }

    public void SetHighlight(bool isHl)
    {
        isHighLighted = isHl;
    }

    public void ShowRing()
    {
        Ring.SetActive(true);
    }
}
