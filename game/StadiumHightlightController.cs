/*
 * Tracks which stadium is selected on the progression screen. Selecting a stadium glides the
 * camera there, moves the highlight from the previous stadium and shows the button panel. The
 * match list can then be opened for it. Stadiums are looked up through
 * ProgressionManager.instance.AllStadiums.
 */
using UnityEngine;
using UnityEngine.UI;

public class StadiumHightlightController : MonoBehaviour
{
    public Image BGImage;
    public MatchesController matchesController;
    public CameraPosition Camposition;
    public int SelectedStadium = 1;
    public GameObject ButtonsPanel;
    private GameObject CurrentStadium;

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SetStadium(int stadiumIndex)
    {
        // A stadium that is not activated is ignored entirely, so the camera, highlight and
        // selection stay unchanged.
        if(ProgressionManager.instance.AllStadiums[stadiumIndex].GetComponent<StadiumHighlight>().isActivated == false)
        {
            return;
        }
        Camposition.SetTarget(stadiumIndex);
        
        //if previously there is a stadium selected then, deselect that
        if (CurrentStadium != null)
        {
            CurrentStadium.GetComponent<StadiumHighlight>().SetHighlight(false);
        }

        CurrentStadium = ProgressionManager.instance.AllStadiums[stadiumIndex];

        SelectedStadium = stadiumIndex;

        //show the lighting on passed in stadium
        CurrentStadium.GetComponent<StadiumHighlight>().SetHighlight(true);

        ButtonsPanel.GetComponent<Animator>().SetBool("Show", true);
    }

    /// <summary>
    /// Called by CameraPosition on a drag. CurrentStadium stays set, but it is no longer
    /// highlighted, so isAnyStadiumHightlighted then returns false.
    /// </summary>
    public void HideButtonPanel()
    {
        ButtonsPanel.GetComponent<Animator>().SetBool("Show", false);

        if (CurrentStadium != null)
        {
            CurrentStadium.GetComponent<StadiumHighlight>().SetHighlight(false);
        }
    }

    public void GoToTargetBriefScene()
    {
        // Opens the match list of the last stadium that passed SetStadium, or the Inspector value
        // if none has.
        matchesController.ShowMatchList(SelectedStadium);
        BGImage.GetComponent<Animator>().SetBool("Show", true);
    }

    public bool isAnyStadiumHightlighted()
    {
        if (CurrentStadium != null)
        {
            return CurrentStadium.GetComponent<StadiumHighlight>().isHighLighted;
        }
        return false;
    }

}
