/*
 * Sets the shared ballHitTheBatsmanBody flag when a "ball"-tagged object collides with this body.
 */
using UnityEngine;

public class BatsmanBodyHitWide : MonoBehaviour 
{

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.transform.CompareTag("ball"))
		{
			GameController.instance.ballHitTheBatsmanBody=true;
		}
	}
}
