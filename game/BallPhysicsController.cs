using UnityEngine;

public class BallPhysicsController : MonoBehaviour {

	public static BallPhysicsController instance;
	[HideInInspector]public Rigidbody CricketBall;

	void Awake(){
		instance = this;
		// Starts disabled; Update and OnDisable only run once another script enables it.
		this.enabled = false;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnDisable(){
	}
}
