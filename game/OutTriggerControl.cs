/*
 * Puts the batsman out when the ball enters this trigger before any counted pitch bounce. No wide,
 * bat hit or body hit may have happened yet.
 */
using UnityEngine;

public class OutTriggerControl : MonoBehaviour 
{
	public static OutTriggerControl instance;

	void Awake()
	{
		instance=this;
	}


    void OnTriggerEnter(Collider col)
    {
		if(col.CompareTag("ball") && CricketBallBounceControl.instance.numberOfBallDropOnPitchByPhysx==0 && 
		   GameController.instance.wideDone==false && GameController.instance.ballHitTheBat==false &&
		   GameController.instance.ballHitTheBatsmanBody==false && this.gameObject.activeInHierarchy)
		{
			// Zeroes this ball's runs and drops the wicket. Destroying the trigger makes the out
			// fire once.
			GameController.instance.IsBatsmanOut=true;//we wil immidiately mark him as out when the ball hit this trigger
			GameController.instance.gotRunOnThisBall=false;
			GameController.runOnThisBall=0;
			GameManager.instance.DropWicket();
			Destroy(this.gameObject);
		}
		
    }
}
