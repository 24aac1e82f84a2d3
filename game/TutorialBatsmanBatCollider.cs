/*
 * When the bat trigger touches a collider named "CricketBall", it calls AddForceByIndex on that
 * object's TutorialCricketBallShotType.
 */
using UnityEngine;

public class TutorialBatsmanBatCollider : MonoBehaviour {
	void Start () {
	}
	
    private void OnTriggerEnter(Collider collider) {
		if(collider.name == "CricketBall") {
			collider.gameObject.GetComponent<TutorialCricketBallShotType>().AddForceByIndex();
		}
	}
}
