/*
 * Turns the ball while the scripted throw is active, that is, while the ball's Rigidbody is
 * kinematic. BallSpinSetup sets a target tilt about Z and a speed fraction. Update first slerps
 * toward that tilt, then spins the ball about its own X axis every frame.
 */
using UnityEngine;

public class BallRotate : MonoBehaviour
{
	public static BallRotate instance;

    public Vector3 leftSpinOrientationMax = new Vector3(0, 0, 45);
    public Vector3 rightSpinOrientationMax = new Vector3(0, 0, -45);

	bool startSpinningTheBall=false;
	bool spinTheBallNormally=false;

	Vector3 selectedSpinOrientation=Vector3.zero;
	float selectBallSpinNormalFrac=0f;

	public float maxSpeed=1.0f;
	public float minSpeed=0.2f;
	public float spinRotationSpeed=20.0f;

	void Awake()
	{
		instance=this;
	}


	void Start()
	{
		startSpinningTheBall=spinTheBallNormally=false;
        transform.rotation = Quaternion.Euler(leftSpinOrientationMax);
	}

	void Update()
	{
        if (PauseResumeController.IsGamePaused == true)
        {
            return;
        }

		if(BallThrowByScript.instance.ball.GetComponent<Rigidbody>().isKinematic==false)
			return;

		if(startSpinningTheBall)
		{
			// The slerp factor is spinRotationSpeed times the frame time. At 20 and 60 fps it is
			// about 0.33, so each frame closes roughly a third of the remaining angle. Below 0.1
			// degrees the rotation snaps to the target and normal spin starts.
			Quaternion targetOrientation=Quaternion.Euler(selectedSpinOrientation);
			transform.rotation=Quaternion.Slerp(transform.rotation,targetOrientation,spinRotationSpeed*Time.deltaTime);
			if(Quaternion.Angle(transform.rotation,targetOrientation)<0.1f)
			{
				transform.rotation=targetOrientation;
				startSpinningTheBall=false;
				spinTheBallNormally=true;
			}
		}
		if(spinTheBallNormally)
		{
			// The step is per frame and is not scaled by Time.deltaTime. With maxSpeed 1 and a
			// fraction of 1, it is 1 + 0.3 = 1.3 degrees each frame.
			float maxRotY=maxSpeed+(0.3f)*maxSpeed*selectBallSpinNormalFrac;
			transform.Rotate(new Vector3(maxRotY,0,0),Space.Self);
		}

	}

	public void BallSpinSetup(float spinAmount,float speedAmount)
	{
		startSpinningTheBall=true;

		// The angle comes from CricketExtensions.LerpSWT, given the -1..1 pair, the two max Z
		// angles and spinAmount, and is then negated.
		float angleRotY=CricketExtensions.LerpSWT(-1f,1f,rightSpinOrientationMax.z,leftSpinOrientationMax.z,spinAmount);
		selectedSpinOrientation=new Vector3(0,0,-angleRotY);
		selectBallSpinNormalFrac=speedAmount;
	}
}
