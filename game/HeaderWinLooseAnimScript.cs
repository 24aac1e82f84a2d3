using UnityEngine;

public class HeaderWinLooseAnimScript : MonoBehaviour
{
    public GameObject pnl_target;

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
    /// Only activates pnl_target; nothing in this class hides it again.
    /// </summary>
    public void showTargetPanel()
    {
        pnl_target.SetActive(true);
    }
}
