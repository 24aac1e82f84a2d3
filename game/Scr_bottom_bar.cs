using UnityEngine;
using UnityEngine.UI;

public class Scr_bottom_bar : MonoBehaviour {
    public Image img_vs;

    #region UNITY API
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    #endregion

    /// <summary>
    /// The float argument is ignored; the VS image is always shown.
    /// </summary>
    public void ShowVS(float s)
    {
        img_vs.gameObject.SetActive(true);
    }
}
