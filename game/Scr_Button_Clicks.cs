using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu button handlers; the scene names come from GameSceneController.
/// </summary>
public class Scr_Button_Clicks : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void clk_btn_play()
    {
        SceneManager.LoadScene(GameSceneController.progressionSceneNameST);
    }

    public void clk_btn_tutorial()
    {
        SceneManager.LoadScene(GameSceneController.tutorialSceneNameST);
    }
}
