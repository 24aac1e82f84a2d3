/*
 * Calls a wide when the ball enters this active trigger with no bat hit, body hit or out, and
 * before the wide checker flag is set. The trigger destroys itself, so a wide counts once.
 */
using UnityEngine;

public class WideControl : MonoBehaviour 
{
	void OnTriggerEnter(Collider col)
	{
        if (this.gameObject.activeInHierarchy == false) 
            return;

		if(col.CompareTag("ball") && GameController.instance.ballHitTheBat==false
		   && GameController.instance.ballHitTheBatsmanBody==false && GameController.instance.IsBatsmanOut==false
		   && GameController.instance.ballCrossedWideChecker==false)
		{
			GameController.instance.DoWide();
			Destroy(this.gameObject);
		}
	}
}
