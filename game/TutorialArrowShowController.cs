/*
 * Hides the tutorial arrows while the mouse or a touch is held, and shows them again after 10
 * seconds without input.
 */
using UnityEngine;

public class TutorialArrowShowController : MonoBehaviour
{
    public GameObject Arrows;
    private float timeOfLastTouch;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(Input.GetMouseButton(0))
        {
            timeOfLastTouch = Time.time;
            HideTutorial();
        }
        // timeOfLastTouch starts at zero while Time.time counts from app start, so the arrows can
        // appear on the first frame when more than 10 seconds have already passed.
        if (Time.time - timeOfLastTouch > 10)
        {
            ShowTutorial();
        }
    }

    public void ShowTutorial()
    {
        Arrows.SetActive(true);
    }

    public void HideTutorial()
    {
        Arrows.SetActive(false);
    }
}
