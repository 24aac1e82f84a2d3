using UnityEngine;
using UnityEngine.UI;

public class Scr_img_vs_animation_end : MonoBehaviour {

    public MaskableGraphic pnl_target;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Activates the whole object carrying pnl_target, not just the graphic.
    /// </summary>
    public void showTargetPanel()
    {
        pnl_target.gameObject.SetActive(true);
    }
}
