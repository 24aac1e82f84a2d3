/*
 * Spins this object about Y at yRotationValue degrees per second and stops while paused.
 */
using UnityEngine;

public class MarkerRotator : MonoBehaviour 
{
	public float yRotationValue=3.0f;

	void Awake()
	{

	}

	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(PauseResumeController.IsGamePaused==true)
			return;

		this.transform.Rotate(0.0f,yRotationValue*Time.deltaTime,0.0f);
	}
}
