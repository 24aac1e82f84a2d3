/*
 * StampState records one stump part's starting pose. StampControl snapshots its parts in Awake as
 * kinematic and gravity-free, restores them in Start, and releases them to physics on a direct
 * ball hit. A direct hit means no counted bounce, wide, bat hit or body hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class StampState
{
	public Rigidbody stamp;
	public Vector3 initVelocity;
	public Vector3 initPosition;
	public Quaternion initRotation;
    public StampState()
    {
        stamp = null;
        initVelocity = new Vector3();
        initPosition = new Vector3();
        initRotation = Quaternion.identity;
    }
}

public class StampControl : MonoBehaviour 
{
	public static StampControl instance;
	List<StampState> stampStates=new List<StampState>();
	public Rigidbody[] stampParts;

	void Awake()
	{
		instance=this;
		// The snapshot is taken in Awake, so Start restores exactly the poses captured here.
		GrabInitData();
	}

	void Start()
	{
		foreach(StampState state in stampStates)
		{

			state.stamp.isKinematic=true;
			state.stamp.useGravity=false;
			state.stamp.position=state.initPosition;
			state.stamp.rotation=state.initRotation;
			state.stamp.velocity=state.initVelocity;
		}
	}

	void Update()
	{

	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("ball") && CricketBallBounceControl.instance.numberOfBallDropOnPitchByPhysx==0 &&
		   GameController.instance.wideDone==false && GameController.instance.ballHitTheBat==false &&
		   GameController.instance.ballHitTheBatsmanBody==false)
		{
			foreach(Rigidbody part in stampParts)
			{
				// Turning off kinematic and turning on gravity lets the physics engine knock each
				// part over. Nothing in this class freezes them again after the hit.
				part.isKinematic=false;
				part.useGravity=true;
			}
		}
		
	}

	void GrabInitData()
	{
		// The list is cleared first so repeated calls do not add duplicate entries. Velocity is
		// always stored as zero.
		stampStates.Clear();
		foreach(Rigidbody part in stampParts)
		{
			StampState state=new StampState();
			part.isKinematic=true;
			part.useGravity=false;
			state.stamp=part;
			state.initVelocity=Vector3.zero;
			state.initPosition=part.position;
			state.initRotation=part.rotation;
			stampStates.Add (state);
		}
	}
}
