/*
 * Places the batsman and moves him sideways toward the ball's landing point. Awake picks a random
 * depth. Start mirrors the model by setting the sign of scale X for righty or lefty. It then
 * enables the wide colliders on one side, randomizes one limit and drops the batsman at a random X
 * between the limits. Once BallThrowByScript is enabled, Update clamps the landing X into the
 * limits and walks there, playing "forward" or "backward". It stops after arriving.
 */
using UnityEngine;

public class BatsmanMoveController : MonoBehaviour 
{
	public static BatsmanMoveController instance;

	public Transform leftLimit,rightLimit,leftLimitForLefty,rightLimitForLefty;

	public GameObject leftWideColliders,rightWideColliders;
	Vector3 cachedPosition=Vector3.zero;
	public float batsmanMoveSpeed=10.0f;

	/// <summary>
	/// Set once the target is reached, so the batsman stops following. This class clears it only in
	/// Start.
	/// </summary>
	bool followDone=false;

	public Animator batsmanAnim;


	void Awake()
	{
		instance=this;

		// Random.Range with floats includes both ends, so Z lies in 4.2..5.846. The cached Y and Z
		// are reused when Start picks the X.
		float batsmanZPos=Random.Range(4.2f,5.846f);
		transform.position=new Vector3(transform.position.x,transform.position.y,batsmanZPos);
		cachedPosition=transform.position;
	}

	void Start () 
	{
		float changedScaleX=transform.localScale.x;
		// Righty keeps scale X positive and uses the right wide colliders. The lefty branch
		// mirrors this with negative X, the left colliders and its own limit pair.
		if(GameController.batsmanType==BatsmanType.righty)
		{
			leftWideColliders.SetActive(false);
			rightWideColliders.SetActive(true);

			if(changedScaleX<0)
				changedScaleX=-1.0f*changedScaleX;
			transform.localScale=new Vector3(changedScaleX,transform.localScale.y,transform.localScale.z);


			float leftLimitPos=Random.Range(0,0.25f);
			// After more than two fails, counted by AIcontroller.failCount, the movable limit is
			// pushed out to 1.0..1.2 instead of 0..0.25. This changes the range the batsman starts
			// and moves in.
			if(AIcontroller.failCount>2)
			{
				leftLimitPos=Random.Range(1.0f,1.2f);
			}
			leftLimit.position=new Vector3(leftLimitPos,leftLimit.position.y,leftLimit.position.z);
			float position=Random.Range(leftLimit.position.x,rightLimit.position.x);
			Vector3 pos=new Vector3(position,cachedPosition.y,cachedPosition.z);
			transform.position=pos;
		}
		else
		{
			leftWideColliders.SetActive(true);
			rightWideColliders.SetActive(false);

			if(changedScaleX>0)
				changedScaleX=-1.0f*changedScaleX;
			transform.localScale=new Vector3(changedScaleX,transform.localScale.y,transform.localScale.z);

			
			float rightLimitPos=Random.Range(0,0.25f);
			if(AIcontroller.failCount>2)
			{
				rightLimitPos=Random.Range(1.0f,1.2f);
			}
			rightLimitForLefty.position=new Vector3(rightLimitPos,rightLimitForLefty.position.y,rightLimitForLefty.position.z);
			float position=Random.Range(leftLimitForLefty.position.x,rightLimitForLefty.position.x);
			Vector3 pos=new Vector3(position,cachedPosition.y,cachedPosition.z);
			transform.position=pos;
		}


		followDone=false;
	}

	void Update () 
	{
		if(PauseResumeController.IsGamePaused==true)
			return;

		if(BallThrowByScript.instance.enabled==true && followDone==false)
		{
			float batsmanFollowX=BallThrowByScript.instance.targetPositionOfBallDrop.x;

			if(GameController.batsmanType==BatsmanType.righty)
			{
				if(batsmanFollowX<leftLimit.position.x)
					batsmanFollowX=leftLimit.position.x;
				if(batsmanFollowX>rightLimit.position.x)
					batsmanFollowX=rightLimit.position.x;

				// The animation follows the nearer limit. With limits 0.1 and 1.5 and a clamped X
				// of 0.5, the distances are 0.4 and 1.0, so "forward" plays.
				if(Mathf.Abs(batsmanFollowX-leftLimit.position.x)<Mathf.Abs(batsmanFollowX-rightLimit.position.x))
				{
					batsmanAnim.Play("forward");
				}
				else
				{
					batsmanAnim.Play("backward");
				}
				Vector3 batsmanToReachPosition=new Vector3(batsmanFollowX,transform.position.y,transform.position.z);

				// MoveTowards advances batsmanMoveSpeed units per second and never overshoots. It
				// snaps inside 0.01.
				transform.position=Vector3.MoveTowards(transform.position,batsmanToReachPosition,batsmanMoveSpeed*Time.deltaTime);
				if(Vector3.Distance(transform.position,batsmanToReachPosition)<0.01f)
				{
					transform.position=batsmanToReachPosition;
					followDone=true;
				}
			}
			else//lefty
			{
				if(batsmanFollowX<leftLimitForLefty.position.x)
					batsmanFollowX=leftLimitForLefty.position.x;
				if(batsmanFollowX>rightLimitForLefty.position.x)
					batsmanFollowX=rightLimitForLefty.position.x;
				
				if(Mathf.Abs(batsmanFollowX-leftLimitForLefty.position.x)<Mathf.Abs(batsmanFollowX-rightLimitForLefty.position.x))
				{
					batsmanAnim.Play("forward");
				}
				else
				{
					batsmanAnim.Play("backward");
				}
				Vector3 batsmanToReachPosition=new Vector3(batsmanFollowX,transform.position.y,transform.position.z);
				
				transform.position=Vector3.MoveTowards(transform.position,batsmanToReachPosition,batsmanMoveSpeed*Time.deltaTime);
				if(Vector3.Distance(transform.position,batsmanToReachPosition)<0.01f)
				{
					transform.position=batsmanToReachPosition;
					followDone=true;
				}
			}

		}
	}
}
