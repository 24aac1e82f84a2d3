using UnityEngine;

/// <summary>
/// Single instance set in Awake; the sound methods here do nothing.
/// </summary>
public class TutorialAudioController : MonoBehaviour {
    public static TutorialAudioController instance;
    
    
	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void PlayBallDropSound() {
	}
	
	public void PlaySwipeSound() {
	}
	
	public void PlayBallBatHitSound() {
	}
}
