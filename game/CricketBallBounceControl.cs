/*
 * Counts how many times the ball's trigger touches the pitch. Touches after an out, a bat hit or a
 * body hit are not counted. The out and stump triggers treat a count of zero as no bounce.
 */
using UnityEngine;

public class CricketBallBounceControl : MonoBehaviour 
{
	public static CricketBallBounceControl instance;

	public int numberOfBallDropOnPitchByPhysx;
	

	void Awake()
	{
		instance=this;
	}


	void Start () 
	{
		// The count starts at zero when the scene starts.
		numberOfBallDropOnPitchByPhysx=0;

	}

	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider col)
	{

		if(col.gameObject.CompareTag("pitch")&& GameController.instance.IsBatsmanOut==false && GameController.instance.ballHitTheBat==false && GameController.instance.ballHitTheBatsmanBody==false)
		{
			numberOfBallDropOnPitchByPhysx++;
		}
	}
}
