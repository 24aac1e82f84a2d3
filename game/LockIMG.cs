using UnityEngine;

/// <summary>
/// Holds the padlock object that MatchesController shows on locked match buttons and hides on
/// playable ones.
/// </summary>
public class LockIMG : MonoBehaviour
{
    public GameObject lockObject;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
